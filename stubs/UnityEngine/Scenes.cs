// Stand-in for the Unity engine: scene loading (SceneManager and Scene).
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name { get; internal set; }
}

public static class SceneManager
{
    /// <summary>Loads the scene the host registered under that name, at the end of the current
    /// frame (at once when called between frames).</summary>
    public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);

    /// <summary>The scene loaded last.</summary>
    public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
}
