// Stand-in for UnityEngine.Application (Unity can't be had here). persistentDataPath is a folder
// that the environment variable GAME_DATA_PATH moves (tests use a fresh one); the app is never the
// editor and never on Android; OpenURL opens nothing and logs the URL; Quit ends the start's run.
namespace UnityEngine
{
    using System;
    using System.IO;

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "h-game");
                }

                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string identifier
        {
            get { return "com.h.bouncy"; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>The stand-in game server is local, so the network is always there.</summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            Engine.Quit();
        }
    }
}
