// Stand-in for Unity's UnityEngine.SceneManagement: keeps the names of the loaded scenes and the
// active one. Loading is done within the call; no scene content exists here.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<Scene> loaded = new List<Scene>();
        static Scene active;

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            loaded.Add(new Scene { name = sceneName });
        }

        public static Scene GetSceneByName(string name)
        {
            return loaded.Find(scene => scene.name == name);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!loaded.Contains(scene))
                return false;
            active = scene;
            return true;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
