/*
 * Base for ScriptableObject config assets that ConfigModule groups by type and hands out. Assets
 * flagged isRemote receive remote values through ApplyConfig, and OnReturn fires each time
 * ConfigModule or GameConfig returns the asset.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Config
{
    public abstract class AbstractConfig : ScriptableObject
    {
        [SerializeField] bool isRemote = false;
        [NonSerialized] public float remoteRefreshTimestamp = 0f;

        public UnityAction<AbstractConfig> OnReturn;
        public UnityAction<AbstractConfig> OnRemoteConfigUpdate;

        [SerializeField, ConfigID] string configID = "[Config ID]";

        public bool IsRemote
        {
            get
            {
                return isRemote;
            }
        }        

        public string ConfigID
        {
            get
            {
                return configID;
            }
        }

        public virtual void ApplyConfig(string configString)
        {
            // Overwrites only the fields named in the JSON; fields it omits keep their values.
            JsonUtility.FromJsonOverwrite(configString, this);
        }
                
        public void TryDispatchOnReturn()
        {
            if (OnReturn != null)
            {
                OnReturn(this);
            }
        }
    }
}
