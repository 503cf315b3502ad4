// Stand-in for UnityEngine.SceneManagement (Unity can't be had here). Scene files don't exist:
// the start registers, per build index, a name and the code that builds the scene's objects;
// loading runs it at the next frame (an async load, read in the background, at the one after),
// after unloading the other scenes for a Single load.
namespace UnityEngine.SceneManagement
{
    using System;
    using System.Collections.Generic;

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal Scene(int handle, string name)
        {
            this.handle = handle;
            this.name = name;
        }

        internal int handle { get; }

        public string name { get; }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.handle == b.handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.handle != b.handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene && ((Scene)other).handle == this.handle;
        }

        public override int GetHashCode()
        {
            return this.handle;
        }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, KeyValuePair<string, Action>> registered = new Dictionary<int, KeyValuePair<string, Action>>();

        /// <summary>
        /// The stand-in's own call for the start: how the scene of that build index is built.
        /// </summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            registered[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        public static Scene GetActiveScene()
        {
            return Engine.ActiveScene;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.RequestLoad(IndexOf(sceneName), mode);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.RequestLoad(sceneBuildIndex, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Engine.RequestLoad(IndexOf(sceneName), mode, true);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Engine.RequestLoad(sceneBuildIndex, mode, true);
        }

        private static int IndexOf(string sceneName)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> scene in registered)
            {
                if (scene.Value.Key == sceneName)
                {
                    return scene.Key;
                }
            }

            return -1;
        }
    }
}
