/*
 * Holds the retention bonus settings: whether gift mode is on, the ordered gift list and the soft
 * currency a cash gift pays. The fields are serialized for editing in the inspector and exposed
 * through getter-only properties, which return the same list and bonus instances.
 */
using System;
using System.Collections.Generic;
using H.Framework.Config;
using UnityEngine;

namespace H.Framework.RetentionBonus
{
    [CreateAssetMenu(fileName = "RetentionBonusConfig.asset", menuName = "Dorrania/Config/RetentionBonusConfig")]
    public class RetentionBonusConfig : AbstractConfig
    {
        [Serializable]
        public class CashBonusData
        {
            /// <summary>
            /// RetentionBonusModule adds this amount of soft currency when the claimed gift is
            /// cash.
            /// </summary>
            public int cashBonusValue;
        }

        [SerializeField] bool giftModeEnabled;
        /// <summary>
        /// The module picks the next gift by the count already claimed, so reordering changes the
        /// next gift for players partway through.
        /// </summary>
        [SerializeField] List<RetentionBonusItem> gifts = new List<RetentionBonusItem>();
        [SerializeField] CashBonusData cashBonus = new CashBonusData();

        public bool GiftModeEnabled
        {
            get
            {
                return giftModeEnabled;
            }
        }

        /// <summary>
        /// The gifts in the order they are given; a gift with the id "cashID" gives CashBonus
        /// instead of an item.
        /// </summary>
        public List<RetentionBonusItem> Gifts
        {
            get
            {
                return gifts;
            }
        }

        public CashBonusData CashBonus
        {
            get
            {
                return cashBonus;
            }
        }
    }
}
