using System.Collections;
using System.Collections.Generic;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Config
{
    /// <summary>
    /// Remote config from the game server: each timer waits out its delay, then fetches. What a
    /// fetch handed out replaces the last fetched set and is kept in PlayerPrefs by config ID, so
    /// it also applies at the next start before any fetch, as Firebase keeps its activated values.
    /// </summary>
    public class FirebaseRemoteConfigService : MonoBehaviour, IRemoteConfigService
    {
        private const string valueKeyPrefix = "remoteConfig.";
        private const string configIDsKey = "remoteConfigIDs";

        public UnityAction<bool> OnConfigFetched { get; set; }

        /// <summary>
        /// The wait is in real time, so a paused game still fetches.
        /// </summary>
        public void ApplyTimer(int fetchDelay)
        {
            this.StartCoroutine(this.FetchAfter(fetchDelay));
        }

        /// <summary>
        /// A config whose ID the last fetch did not hand out keeps its values.
        /// </summary>
        public void ApplyRemoteConfig(AbstractConfig config)
        {
            string key = valueKeyPrefix + config.ConfigID;
            if (!PlayerPrefs.HasKey(key))
            {
                return;
            }

            config.ApplyConfig(PlayerPrefs.GetString(key));
            config.remoteRefreshTimestamp = Time.realtimeSinceStartup;
            HUtils.DispatchHandler(config.OnRemoteConfigUpdate, config);
        }

        private IEnumerator FetchAfter(int fetchDelay)
        {
            yield return new WaitForSecondsRealtime(fetchDelay);
            GameServer.RemoteConfigServer.Fetch(this.Activate, error =>
            {
                Debug.LogWarning("Remote config fetch failed: " + error);
                HUtils.DispatchHandler(this.OnConfigFetched, false);
            });
        }

        private void Activate(Dictionary<string, string> values)
        {
            foreach (string configID in PlayerPrefs.GetString(configIDsKey).Split('\n'))
            {
                PlayerPrefs.DeleteKey(valueKeyPrefix + configID);
            }

            foreach (KeyValuePair<string, string> entry in values)
            {
                PlayerPrefs.SetString(valueKeyPrefix + entry.Key, entry.Value);
            }

            PlayerPrefs.SetString(configIDsKey, string.Join("\n", values.Keys));
            PlayerPrefs.Save();
            HUtils.DispatchHandler(this.OnConfigFetched, true);
        }
    }
}
