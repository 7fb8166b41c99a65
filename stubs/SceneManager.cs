// Stands in for Unity's scene manager; the player loop loads the scene asked for.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static string activeScene;
    internal static string next;

    public static void LoadScene(string sceneName) => next = sceneName;
}
