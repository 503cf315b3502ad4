/*
 * Holds the project's config assets, indexes them by runtime type and hands them out, re-applying
 * remote values to configs flagged remote. InitializeModule runs in Awake when playing, or lazily
 * on first use of the remote service in edit mode. It attaches the Firebase remote config service,
 * starts its fetch timer, builds the type map and picks the first GameConfig as current. Each
 * applied fetch re-applies remote values, stores the fetch time and restarts the timer. Every
 * getter raises the config's OnReturn before returning it.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Config
{
    [ExecuteInEditMode]
    public class ConfigModule : MonoBehaviour
    {
        static readonly string lastConfigFeatchTimeKey = "lastConfigFeatchTime";

        [SerializeField] ConfigsListData configsListData;

        /// <summary>
        /// Maps each runtime type to the configs of exactly that type, in Configs list order;
        /// BuildConfigMap rebuilds it, and it stays null until InitializeModule runs.
        /// </summary>
        Dictionary<Type, List<AbstractConfig>> configMap;

        GameConfig currentGameConfig;

        public UnityAction<string> OnCurrentGameConfigChanged;

        // Remote Config
        IRemoteConfigService remoteConfigService;

        public List<AbstractConfig> Configs
        {
            get { return configsListData.configs; }
            set { configsListData.configs = value; }
        }

        /// <summary>
        /// Both accessors go straight to the service's delegate, which also holds
        /// OnRemoteConfigFetched from InitializeModule; a caller that assigns with = rather than +=
        /// drops that handler.
        /// </summary>
        public UnityAction<bool> OnConfigFetched
        {
            get
            {
                return RemoteConfigService.OnConfigFetched;
            }
            set
            {
                RemoteConfigService.OnConfigFetched = value;
            }
        }

        /// <summary>
        /// The first read writes a "[local config]" placeholder, so the key exists from then on;
        /// after each applied fetch it holds DateTime.Now as local-time text.
        /// </summary>
        public string LastConfigFeatchTime
        {
            get
            {
                if (!PlayerPrefs.HasKey(lastConfigFeatchTimeKey))
                {
                    PlayerPrefs.SetString(lastConfigFeatchTimeKey, "[local config]");
                }
                return PlayerPrefs.GetString(lastConfigFeatchTimeKey);                
            }
            private set
            {
                PlayerPrefs.SetString(lastConfigFeatchTimeKey, value);
            }
        }

        /// <summary>
        /// Lazy getter that lets edit-mode code reach the service even though Awake skips
        /// initialization outside play mode.
        /// </summary>
        IRemoteConfigService RemoteConfigService
        {
            get
            {                
                if (remoteConfigService == null)
                {
                    InitializeModule();
                }
                return remoteConfigService;
            }
            set
            {
                remoteConfigService = value;
            }
        }

        void Awake()
        {
            if (Application.isPlaying)
            {
                InitializeModule();
            }
        }

        void InitializeModule()
        {
            // Reuses a service component already on this GameObject, adding one only when none
            // exists.
            remoteConfigService = GetComponent<FirebaseRemoteConfigService>();
            if (remoteConfigService == null)
            {
                remoteConfigService = gameObject.AddComponent<FirebaseRemoteConfigService>();
            }

            remoteConfigService.OnConfigFetched += OnRemoteConfigFetched;

            // Without a RemoteConfig asset in the list, a default instance supplies the first
            // fetch delay; that instance is not added to Configs or the map.
            RemoteConfig remoteConfig = Configs.Find(x => x.GetType() == typeof(RemoteConfig)) as RemoteConfig;
            if (remoteConfig == null)
            {
                remoteConfig = ScriptableObject.CreateInstance<RemoteConfig>();
            }
            
            remoteConfigService.ApplyTimer(remoteConfig.ConfigFetchDelay);

            BuildConfigMap();

            // First throws InvalidOperationException when Configs holds no config of exact type
            // GameConfig, so the list needs one.
            currentGameConfig = (GameConfig)Configs.First(x => x.GetType() == typeof(GameConfig));
        }       
       
        /// <summary>
        /// Runs when the service reports a fetch; when isApplied is false, nothing is refreshed and
        /// the timer is not restarted here.
        /// </summary>
        void OnRemoteConfigFetched(bool isApplied)
        {
            if (isApplied)
            {
                // Remote Config: refresh remote configs
                foreach (AbstractConfig config in Configs)
                {
                    if (config.IsRemote)
                    {
                        remoteConfigService.ApplyRemoteConfig(config);
                    };
                }
                LastConfigFeatchTime = DateTime.Now.ToString();
                // Restarts the timer with the delay from the mapped RemoteConfig, which the loop
                // above may just have changed.
                remoteConfigService.ApplyTimer(GetConfig<RemoteConfig>().ConfigFetchDelay);
            }
        }

        /// <summary>
        /// Lookup is by exact runtime type, so a config whose class derives from T is not found
        /// under T. With several configs of one type, the first in Configs wins. Returns the shared
        /// asset, so changes to it affect every holder.
        /// </summary>
        public T GetConfig<T>() where T : AbstractConfig
        {
            Type type = typeof(T);
            if (!configMap.ContainsKey(type))
            {                
                Debug.LogErrorFormat("Config of type: {0} not found.", type.Name);
                return null;
            }

            T config = configMap[type][0] as T;
            TryDispatchOnReturn(config);

            return config;
        }

        /// <summary>
        /// Unlike the overload above, this returns a copy made with Object.Instantiate, so edits to
        /// the result leave the stored asset unchanged; OnReturn is raised on the stored asset, not
        /// on the copy.
        /// </summary>
        public T GetConfig<T>(string configID) where T : AbstractConfig
        {
            Type type = typeof(T);
            if (!configMap.ContainsKey(type))
            {
                Debug.LogErrorFormat("Config of type: {0} not found.", type.Name);
                return null;
            }

            T concreteConfig = configMap[type].Find(x => x.ConfigID == configID) as T;
            if (concreteConfig == null)
            {
                Debug.LogErrorFormat("Config with configID: {0} not found.", configID);
            }

            TryDispatchOnReturn(concreteConfig);
            return UnityEngine.Object.Instantiate(concreteConfig);
        }

        /// <summary>
        /// Returns null silently when no config of exact type T exists, but logs an error when none
        /// has the given GameName.
        /// </summary>
        public T GetGameConfig<T>(string gameName) where T : GameConfig
        {
            Type type = typeof(T);
            if (!configMap.ContainsKey(type))
            {
                return null;
            }

            T config = configMap[type].Find(x => x is GameConfig && (x as GameConfig).GameName == gameName) as T;

            if (config == null)
            {
                Debug.LogErrorFormat("GameConfig with gameName: {0} not found.", gameName);
            }
            TryDispatchOnReturn(config);

            return config;
        }

        /// <summary>
        /// Looks the game up by name through GetGameConfig, which also raises its OnReturn, then
        /// makes it current and announces the change.
        /// </summary>
        public void SetCurrentGame(string gameName)
        {
            CurrentGameConfig = GetGameConfig<GameConfig>(gameName);
        }

        public void SetCurrentGameConfig(GameConfig config)
        {
            CurrentGameConfig = config;
        }

        public GameConfig CurrentGameConfig
        {
            get
            {
                TryDispatchOnReturn(currentGameConfig);
                return currentGameConfig;
            }
            private set
            {
                currentGameConfig = value;
                if (OnCurrentGameConfigChanged != null)
                {
                    OnCurrentGameConfigChanged.Invoke(currentGameConfig.GameName);
                }
            }
        }

        /// <summary>
        /// Each call starts a fresh map, applies remote values to remote configs before filing
        /// them, and keeps list order within each type.
        /// </summary>
        void BuildConfigMap()
        {
            configMap = new Dictionary<Type, List<AbstractConfig>>();

            foreach (AbstractConfig config in Configs)
            {
                Type type = config.GetType();                
                
                if (config.IsRemote)
                {
                    // Apply remote config
                    remoteConfigService.ApplyRemoteConfig(config);
                }

                if (!configMap.ContainsKey(type))
                {
                    configMap[type] = new List<AbstractConfig>();
                }
                configMap[type].Add(config);
            }
        }

        void TryDispatchOnReturn(AbstractConfig config)
        {
            if (config != null)
            {
                config.TryDispatchOnReturn();
            }
        }
    }
}
