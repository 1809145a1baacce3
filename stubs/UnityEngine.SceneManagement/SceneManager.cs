// Stand-in for the Unity engine: UnityEngine.SceneManagement; the host's scene table builds each scene's objects.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get { return EngineLoop.activeScene; } }
        public bool isLoaded { get { return true; } }
        public int buildIndex { get { return -1; } }
        public GameObject[] GetRootGameObjects() { return EngineLoop.roots.Where(r => !r.destroyed).ToArray(); }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded() { sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single); }
        public static Scene GetActiveScene() { return new Scene(); }
        /// <summary>The load happens at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineLoop.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineLoop.RequestScene(sceneName);
            return new AsyncOperation();
        }
        public static int sceneCount { get { return 1; } }
    }
}
