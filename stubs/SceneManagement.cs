// Stand-in for UnityEngine.SceneManagement: scenes are built by code the host registers by name,
// and a load takes effect at the end of the frame. Not Unity's code.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Host.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        internal static void Loaded(Scene scene)
        {
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
            active = new Scene();
        }
    }
}
