/*
 * Adds a DontDestroyOnLoad component in Awake, then on Start connects Tenjin with the API key read
 * from AnalyticsConfig.
 */
using H.Framework.Config;
using UnityEngine;
using H.Framework.Utils;

namespace H.Framework.Analytics
{
    public class TenjinInitializer : MonoBehaviour
    {
        void Awake()
        {
            gameObject.AddComponent<DontDestroyOnLoad>();
        }

        void Start()
        {
            AnalyticsConfig config = HFramework.Config.GetConfig<AnalyticsConfig>();
            // A missing config skips the connection silently.
            if (config != null)
            {
                Tenjin.getInstance(config.TenjinApiKey).Connect();
            }
        }
    }
}
