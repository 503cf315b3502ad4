/*
 * Loads the configured startup scene once the app finishes initializing, then unsubscribes and
 * removes this component so the load happens a single time.
 */
using H.Framework;
using H.Framework.Config;
using UnityEngine;

namespace H.Common
{
    public class StartupSceneLoader : MonoBehaviour
    {
        private void Awake()
        {
            HCommon.App.OnAppInit += OnAppInit;
        }

        private void OnAppInit()
        {
            HCommon.App.OnAppInit -= OnAppInit;

            GameConfig gameConfig = HCommon.Config.GetGameConfig();

            HFramework.Scenes.LoadScene(gameConfig.StartupSceneName);
            Destroy(this);
        }
    }
}
