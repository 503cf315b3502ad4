using System;
using System.Collections.Generic;
using UnityEngine;

namespace H.Framework.Config
{
    /// <summary>
    /// The games of the hub, in the order the hub lists them.
    /// </summary>
    [CreateAssetMenu(fileName = "GameHubConfig.asset", menuName = "Dorrania/Config/GameHubConfig")]
    public class GameHubConfig : AbstractConfig
    {
        [Serializable]
        public class GameInfo
        {
            public string gameName;
            public bool isUnlocked;
            public string bundleIdentifier;
        }

        [SerializeField] List<GameInfo> gamesInfo = new List<GameInfo>();

        public List<GameInfo> GamesInfo
        {
            get
            {
                return gamesInfo;
            }
        }
    }
}
