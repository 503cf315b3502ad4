/*
 * Serializable entry for the soft-currency shop list in GameEconomyConfig. It has the same fields
 * as HardCurrencyShopItem and adds a hub price and amount.
 */
using System;
using UnityEngine;

namespace H.Framework.Config
{
    [Serializable]
    public class SoftCurrencyShopItem
    {
        [SerializeField] Sprite icon;
        
        [SerializeField] string name = "[Display name]";
        
        /// <summary>
        /// The default id is a template with bracketed placeholders to fill in for each game and
        /// item.
        /// </summary>
        [SerializeField, Space] string id = "com.hb.[gameName].currency.[#]";
        [SerializeField] string localizedPrice = "$0.99";
        [SerializeField] int amount = -1;
        
        /// <summary>
        /// HubPrice and HubAmount are a second price and amount pair, read-only and kept apart from
        /// Amount and LocalizedPrice.
        /// </summary>
        [SerializeField, Space] int hubPrice = -1;
        [SerializeField] int hubAmount = -1;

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
        /// The only settable member, so runtime code can overwrite the displayed price while the
        /// serialized fields stay fixed.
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

        public int HubPrice
        {
            get
            {
                return hubPrice;
            }
        }

        public int HubAmount
        {
            get
            {
                return hubAmount;
            }
        }
    }
}
