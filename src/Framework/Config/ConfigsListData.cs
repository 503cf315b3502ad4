/*
 * An editor-made asset that holds a list of config assets, each of them an AbstractConfig.
 */
using System.Collections.Generic;
using UnityEngine;

namespace H.Framework.Config
{
    [CreateAssetMenu(fileName = "ConfigsListData", menuName = "Dorrania/Config/ConfigsListData")]
    public class ConfigsListData : ScriptableObject
    {
        public List<AbstractConfig> configs = new List<AbstractConfig>();
    }
}
