// Stand-in for the Unity engine: UnityEngine.SceneManagement. LoadScene takes effect at the start of
// the next frame: the objects of the old scene are destroyed (but those kept by DontDestroyOnLoad),
// then sceneLoaded lets the host build the new scene's objects, whose Awake runs once all are built.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        internal static void SetActive(string sceneName) { active = new Scene { name = sceneName }; }
        internal static void RaiseLoaded() { if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single); }
    }
}
