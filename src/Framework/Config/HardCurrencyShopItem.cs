/*
 * Serializable entry for a hard-currency shop, edited in the inspector: icon, display name,
 * product id, displayed price and amount.
 */
using System;
using UnityEngine;

namespace H.Framework.Config
{
    [Serializable]
    public class HardCurrencyShopItem
    {
        [SerializeField] Sprite icon;
        
        [SerializeField] string name = "[Display name]";
        
        /// <summary>
        /// The bracketed defaults here and on name are placeholders to replace for each item.
        /// </summary>
        [SerializeField, Space] string id = "com.hb.gamehub.currency.[#]";
        [SerializeField] string localizedPrice = "$0.99";
        [SerializeField] int amount = -1;

        public string Name
        {
            get
            {
                return name;
            }
        }

        public Sprite Icon
        {
            get
            {
                return icon;
            }
        }

        public string ID
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// The only settable field, so code can replace the shown price at runtime while the rest
        /// stay as serialized.
        /// </summary>
        public string LocalizedPrice
        {
            get
            {
                return localizedPrice;
            }
            set
            {
                localizedPrice = value;
            }
        }

        public int Amount
        {
            get { return amount; }
        }
    }
}
