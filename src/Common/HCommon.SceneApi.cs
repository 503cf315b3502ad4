using System;
using UnityEngine.SceneManagement;
using H.Framework;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Scenes object which contains scene related functions.
        /// </summary>
        public static class Scenes
        {
            /// <summary>
            /// Loads scene based on name.
            /// </summary>
            /// <param name="name">Name of HyperCasual Scene which will be loaded.</param>
            /// <param name="mode">Scene Mode for scene which will be loaded.</param>
            public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
            {
                // Single by default, so the current scene is replaced.
                HFramework.Scenes.LoadScene(name, mode);
            }

            /// <summary>
            /// Loads starting scene.
            /// </summary>
            public static void LoadStartupScene()
            {
                // Needs a game config that sets StartupSceneName.
                HFramework.Scenes.LoadScene(Config.GetGameConfig().StartupSceneName, LoadSceneMode.Single);
            }

            /// <summary>
            /// Reloads current scene.
            /// </summary>
            public static void ReloadScene()
            {
                // Reloads by name, so the scene starts over from scratch.
                HFramework.Scenes.LoadScene(HFramework.Scenes.GetCurrentSceneName(), LoadSceneMode.Single);
            }
        }
    }
}
