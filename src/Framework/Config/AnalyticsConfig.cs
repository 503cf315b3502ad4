/*
 * Analytics settings asset, made from the editor's create menu; AnalyticsModule.Init hands it to
 * each service, so TenjinAnalyticsService takes TenjinApiKey and HbiAnalyticsService takes
 * HbiConfig.Sku.
 */
using System;
using UnityEngine;

namespace H.Framework.Config
{
    [CreateAssetMenu(fileName = "AnalyticsConfig.asset", menuName = "Dorrania/Config/AnalyticsConfig")]
    public class AnalyticsConfig : AbstractConfig
    {
        [Serializable]
        public class HBIConfig
        {
            /// <summary>
            /// Until the asset sets a sku, this bracketed default is what every HBI log line shows
            /// as the sku.
            /// </summary>
            [SerializeField] string sku = "[Game SKU]";

            public string Sku
            {
                get
                {
                    return sku;
                }
            }
        }

        [SerializeField] string tenjinApiKey = string.Empty;
        [SerializeField] HBIConfig hbiConfig = new HBIConfig();

        public string TenjinApiKey
        {
            get
            {
                return tenjinApiKey;
            }
        }

        public HBIConfig HbiConfig
        {
            get
            {
                return hbiConfig;
            }
        }
    }
}
