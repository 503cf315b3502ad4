/*
 * Exposes the framework's current game config: selects it by name or instance, and reads its cloud
 * save and analytics config.
 */
using UnityEngine;
using H.Framework.Config;
using H.Framework;

namespace H.Common
{
    public class ConfigController : MonoBehaviour, IConfigController
    {
        public bool SetupCurrentGameConfig(string gameName)
        {
            HFramework.Config.SetCurrentGame(gameName);
            // True only if the framework now holds a config with the requested name.
            return HFramework.Config.CurrentGameConfig.GameName == gameName;
        }

        public bool SetupCurrentGameConfig(GameConfig config)
        {
            HFramework.Config.SetCurrentGame(config);
            return HFramework.Config.CurrentGameConfig == config;
        }

        // Getter for the game-specific custom save data
        public T GetGameCloudSave<T>() where T : GameSaveData
        {
            // Throws InvalidCastException if the cloud save is not a T; a null cloud save returns
            // null.
            return (T)HFramework.Config.CurrentGameConfig.CloudSave;
        }

        public GameConfig GetGameConfig()
        {
            return HFramework.Config.CurrentGameConfig;
        }

        public AnalyticsConfig GetAnalyticsConfig()
        {
            return HFramework.Config.GetConfig<AnalyticsConfig>();
        }
    }   
}
