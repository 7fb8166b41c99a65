// Does the Unity editor's part: builds the scenes and plays a frame per command.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // Load calls build for the scene it switches to, so the delegate must be set before the
        // first Load.
        PlayerLoop.build = Build;
        PlayerLoop.Load("TitleScreen");
        for (string command; (command = Console.ReadLine()) != null;)
        {
            Play(command);
            Console.WriteLine(SceneManager.activeScene);
            // Then prints every object not tagged "Untagged" with its world position.
            foreach (var tagged in PlayerLoop.objects.FindAll(o => o.tag != "Untagged"))
                Console.WriteLine(tagged.tag + " " + tagged.transform.position);
        }
    }

    /// <summary>
    /// Inputs are set before the frames run. Run clears button presses after one frame, while axes
    /// and the mouse position stay until another command changes them. "wait N" runs N frames; any
    /// other command runs one.
    /// </summary>
    public static void Play(string command)
    {
        var words = command.Split(' ');
        switch (words[0])
        {
            case "click": Input.pressed[0] = true; break;
            case "rclick": Input.pressed[1] = true; break;
            case "mouse": Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0); break;
            case "move": (Input.axes["Horizontal"], Input.axes["Vertical"]) = (float.Parse(words[1]), float.Parse(words[2])); break;
        }
        for (int frames = words[0] == "wait" ? int.Parse(words[1]) : 1; frames > 0; frames--)
            PlayerLoop.Run();
    }

    /// <summary>
    /// Each scene gets an object named after it. "MAp" adds the map beside it, and an unknown name
    /// leaves only that bare object.
    /// </summary>
    public static void Build(string scene)
    {
        var screen = new GameObject(scene);
        switch (scene)
        {
            case "TitleScreen": screen.AddComponent<StartMenu>(); break;
            case "TutorialScreen": screen.AddComponent<Controls>(); break;
            case "WinScreen": screen.AddComponent<WinScreen>(); break;
            case "LoseScreen": screen.AddComponent<LoseScreen>(); break;
            case "EndCredits": screen.AddComponent<EndCredits>(); break;
            case "MAp": BuildMap(); break;
        }
    }

    static void BuildMap()
    {
        var player = Body("Player", 0, 0);
        player.AddComponent<Rigidbody>();
        var playerScript = player.AddComponent<PlayerScript>();
        (playerScript.playerSpeed, playerScript.restock, playerScript.death, playerScript.heal) = (5, Sound("restock"), Sound("death"), Sound("heal"));
        // Made with inScene false, so it is not in PlayerLoop.objects: the loop neither runs its
        // scripts nor tests its collider.
        var cell = playerScript.whiteBloodCell = new GameObject("whiteBloodCell", false) { tag = "WhiteBloodCell" };
        cell.AddComponent<Collider>().isTrigger = true;
        cell.AddComponent<WhiteBloodBullet>().bulletSpeed = 20;
        var camera = new GameObject("camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScript>().cameraHeight = 20;
        // The offset to (0, 0, 20) is (0, -20, 0), so LookAt gives yaw 0 and pitch 90 degrees: the
        // camera looks straight down.
        camera.transform.position = new Vector3(0, 20, 20);
        camera.transform.LookAt(new Vector3(0, 0, 20));
        string[] docileTags = { "Tube", "Orb", "MultipleAphendages" };
        // Wounds land at x = 0, 8, 16 on z = -8; enemies at x = -8, 0, 8 on z = 8.
        for (int i = 0; i < 3; i++)
        {
            Body("wound", 8 * i, -8, true).AddComponent<Animator>();
            var enemy = Body(docileTags[i], 8 * i - 8, 8).AddComponent<DocileEnemy>();
            (enemy.maxHp, enemy.pop) = (2, Sound("pop"));
        }
        var chomp = Body("Chomp", -30, 0).AddComponent<Chomp>();
        (chomp.Player, chomp.maxHp, chomp.pop) = (player, 10, Sound("pop"));
    }

    static GameObject Body(string tag, float x, float z, bool isTrigger = false)
    {
        var body = new GameObject(tag) { tag = tag };
        body.transform.position = new Vector3(x, 0, z);
        body.AddComponent<Collider>().isTrigger = isTrigger;
        return body;
    }

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();
}
