using System.Collections;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace H.Framework.Scenes
{
    /// <summary>
    /// Loads scenes asynchronously. Its events are static so that listeners can subscribe before
    /// the scenes module exists; OnLoadScene comes while the old scene is still there, OnSceneLoaded
    /// once the new one is in.
    /// </summary>
    public class SceneController : MonoBehaviour
    {
        public static UnityAction<string> OnLoadScene { get; set; }
        public static UnityAction<string> OnSceneLoaded { get; set; }

        public bool IsLoading { get; private set; }

        public void Load(string sceneName, LoadSceneMode mode)
        {
            this.StartCoroutine(this.LoadRoutine(sceneName, mode));
        }

        private IEnumerator LoadRoutine(string sceneName, LoadSceneMode mode)
        {
            this.IsLoading = true;
            HUtils.DispatchHandler(OnLoadScene, sceneName);
            yield return SceneManager.LoadSceneAsync(sceneName, mode);
            this.IsLoading = false;
            HUtils.DispatchHandler(OnSceneLoaded, sceneName);
        }
    }
}
