// Stand-in for Unity's scene manager: a load takes effect at the end of the frame; not Unity.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex { get; internal set; }
}

public static class SceneManager
{
    /// <summary>
    /// No index is checked here; Unity rejects one not in the build settings.
    /// </summary>
    public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
}
