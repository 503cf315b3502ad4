using System;
using UnityEngine;

namespace H.Framework.Config
{
    /// <summary>
    /// A vanity item bought with soft currency; a price of 0 makes it free.
    /// </summary>
    [Serializable]
    public class VanityShopItem
    {
        [SerializeField] string id = "[Item ID]";
        [SerializeField] int price;
        [SerializeField] Sprite icon;

        public string ID
        {
            get
            {
                return id;
            }
        }

        public int Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
            }
        }

        public Sprite Icon
        {
            get
            {
                return icon;
            }
        }
    }
}
