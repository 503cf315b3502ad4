using System;
using UnityEngine;

namespace H.Framework.RetentionBonus
{
    /// <summary>
    /// A gift of the retention bonus and the seconds of countdown before it.
    /// </summary>
    [Serializable]
    public class RetentionBonusItemBase
    {
        [SerializeField] string itemId;
        public int itemTimer;

        public string ItemId
        {
            get
            {
                return itemId;
            }
        }
    }
}
