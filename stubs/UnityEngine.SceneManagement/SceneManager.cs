// Stand-in for the Unity engine: UnityEngine.SceneManagement; the host's scene table builds each scene's objects.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return EngineLoop.activeScene; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
        /// <summary>The load happens at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
    }
}
