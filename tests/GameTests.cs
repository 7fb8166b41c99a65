/*
 * Runs whole scenes through the same Program.Play commands the console host uses. It then checks
 * the active scene, tagged objects' positions and the printed sound and animator lines. All state
 * lives in static stub classes, so each test starts from a fresh Load.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Console output goes to a fresh writer so the result holds only this call's lines. Axes are
    /// cleared because they outlast commands and earlier tests.
    /// </summary>
    static string Play(string scene, params string[] commands)
    {
        var output = new System.IO.StringWriter();
        Console.SetOut(output);
        Input.axes.Clear();
        PlayerLoop.build = Program.Build;
        PlayerLoop.Load(scene);
        Array.ForEach(commands, Program.Play);
        return output.ToString();
    }

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    static Vector3 Position(string tag) => Tagged(tag)[0].transform.position;

    [Fact]
    public void EachScreenClickLoadsTheNext()
    {
        Play("WinScreen");
        foreach (var next in new[] { "EndCredits", "TitleScreen", "TutorialScreen", "MAp" })
        {
            Program.Play("click");
            Assert.Equal(next, SceneManager.activeScene);
        }
        Play("LoseScreen", "click");
        Assert.Equal("TitleScreen", SceneManager.activeScene);
    }

    [Fact]
    public void AxesMoveThePlayerAndTheCameraFollows()
    {
        Play("MAp", "move 1 -1", "wait 10");
        Assert.Equal("(1, 0, -1)", Position("Player").ToString());
        Assert.Equal("(1, 20, -1)", Position("MainCamera").ToString());
    }

    [Fact]
    public void ClicksLaunchTheOrbitingCellsTowardTheMouseThenRestock()
    {
        // mouse 600 300 is 200 pixels right of the 800×600 centre. The camera's downward ray
        // therefore slopes toward +x and, from 20 units up, meets y = 0 about 7.7 units right of
        // the camera.
        Assert.Contains("sound: restock", Play("MAp", "mouse 600 300", "click", "wait 10", "click", "click", "click", "click", "click"));
        Assert.Contains(Tagged("WhiteBloodBullet"), bullet => bullet.transform.position.x > 2);
        Assert.Equal(5, Tagged("WhiteBloodCell").Length);
    }

    [Fact]
    public void EachHitTakesOneHpAndTheLastPops()
    {
        // mouse 400 500 aims 200 pixels up the screen, toward +z where the Orb stands; one hit
        // leaves it alive.
        Play("MAp", "mouse 400 500", "click", "wait 30");
        Assert.Single(Tagged("Orb"));
        Assert.Contains("sound: pop", Play("MAp", "mouse 400 500", "click", "click", "wait 30"));
        Assert.Empty(Tagged("Orb"));
        Assert.Single(Tagged("Tube"));
    }

    [Fact]
    public void ChompWaitsUntilThePlayerComesWithinRange()
    {
        Play("MAp", "move -1 0", "wait 140");
        // The frame run by "move" plus 140 waits still leaves Chomp unmoved.
        Assert.Equal(-30, Position("Chomp").x);
        Program.Play("wait 20");
        Assert.True(Position("Chomp").x > -29.5);
    }

    [Fact]
    public void TouchingAnEnemyLoses()
    {
        Assert.Contains("sound: death", Play("MAp", "move -1 0", "wait 300"));
        Assert.Equal("LoseScreen", SceneManager.activeScene);
    }

    [Fact]
    public void RightClickInsideAWoundClosesItAndTheThirdWins()
    {
        var output = Play("MAp", "rclick", "move 0 -1", "wait 70", "rclick", "move 1 0", "wait 80", "rclick", "wait 80");
        Assert.Equal(2, output.Split("wound: close True\nsound: heal").Length - 1);
        Assert.Equal("MAp", SceneManager.activeScene);
        Program.Play("rclick");
        Assert.Equal("WinScreen", SceneManager.activeScene);
    }
}
