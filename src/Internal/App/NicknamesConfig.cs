/*
 * Builds random display names from an inspector-filled nickname list and a numeric suffix range;
 * the list can also be filled from a comma-separated text resource via the context menu.
 */
using System.Collections.Generic;
using System.Linq;
using H.Common.Utils;
using H.Framework.Config;
using UnityEngine;

namespace H.Internal.App
{
    [CreateAssetMenu(fileName = "NicknamesConfig.asset", menuName = "Dorrania/Config/NicknamesConfig")]
    public class NicknamesConfig : AbstractConfig
    {
        [SerializeField]
        private List<string> nicknames = null;
        [SerializeField]
        private int minNumberSuffix = 0;
        [SerializeField]
        private int maxNumberSuffix = 0;

        public string GetRandomNickname()
        {
            var nickname = string.Empty;
            
            if (nicknames.Count > 0)
            {
                nickname += nicknames[UnityEngine.Random.Range(0, nicknames.Count)];
            }

            // Integer Random.Range excludes its upper bound, so min 1 and max 100 give 1 to 99,
            // and equal bounds return min; with an empty list the result begins with the space,
            // e.g. " 7".
            nickname += " " + UnityEngine.Random.Range(minNumberSuffix, maxNumberSuffix);
            
            return nickname;
        }

        [ContextMenu("LoadFromFile")]
        public void LoadFromFile()
        {
            var nicknamesFile = Resources.Load("Nicknames/nicknamesList") as TextAsset;
            if (nicknamesFile == null) return;
            // Each entry is trimmed of whitespace, then of quotes, and blanks are dropped, so
            // `"a", "b",` becomes [a, b]; a missing resource leaves the list as it was.
            nicknames = nicknamesFile.text.Split(',').Select(q => q.Trim().Trim('\"')).Where(q=>!string.IsNullOrEmpty(q)).ToList();
        }
    }
}
