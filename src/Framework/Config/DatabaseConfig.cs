/*
 * Config asset holding a database URL set in the inspector; ConfigModule returns it by type like
 * any AbstractConfig.
 */
using UnityEngine;
using H.Framework.Utils;

namespace H.Framework.Config
{
    [CreateAssetMenu(fileName = "DatabaseConfig.asset", menuName = "Dorrania/Config/DatabaseConfig")]
    public class DatabaseConfig : AbstractConfig
    {
        [SerializeField] string databaseURL = "[Database URL]";

        public string DatabaseURL
        {
            get
            {
                return databaseURL;
            }
        }
    }
}
