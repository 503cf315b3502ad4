using UnityEngine;

namespace H.Framework.Config
{
    [CreateAssetMenu(fileName = "RemoteConfig.asset", menuName = "Dorrania/Config/RemoteConfig")]
    public class RemoteConfig : AbstractConfig
    {
        [SerializeField] int configFetchDelay = 3600;

        /// <summary>
        /// Seconds between two fetches of the remote config.
        /// </summary>
        public int ConfigFetchDelay
        {
            get
            {
                return configFetchDelay;
            }
        }
    }
}
