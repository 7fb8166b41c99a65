// Stands in for Unity's scene manager.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static string activeScene;
    internal static string next;

    /// <summary>
    /// Any name loads here; Unity rejects scenes missing from the build settings.
    /// </summary>
    public static void LoadScene(string sceneName) => next = sceneName;
}
