// Stand-in for UnityEngine.SceneManagement: scenes are registered with the Engine by name and
// loaded at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded = delegate { };

        public static void LoadScene(string sceneName)
        {
            if (!Engine.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.RequestScene(sceneName);
        }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }

        internal static void RaiseLoaded(string name) { sceneLoaded(new Scene { name = name }, LoadSceneMode.Single); }
    }
}
