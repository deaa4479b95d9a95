// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene loads played by Host at the end of the frame.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return "Scene" + buildIndex; } }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex) { Host.sceneToLoad = sceneBuildIndex; }

        internal static void Loaded(int index) { sceneLoaded?.Invoke(new Scene { buildIndex = index }, LoadSceneMode.Single); }

        internal static void Clear() { sceneLoaded = null; }
    }
}
