// Stands in for the Unity engine: scenes. The host creates a scene's objects on sceneLoaded.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        private static Scene active = new Scene { name = string.Empty };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Loads at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.sceneToLoad = sceneName;
        }

        internal static void Load(string sceneName)
        {
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToArray())
            {
                root.Remove();
            }
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = new Scene { name = string.Empty };
            sceneLoaded = null;
        }
    }
}
