/*
 * Holds one category's name and its list of shop items as Unity-serialized fields, which callers
 * reach only through getters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace H.Framework.Config
{
    /// <summary>
    /// The vanity items of one category, such as balls or backgrounds.
    /// </summary>
    [Serializable]
    public class VanityShop
    {
        [SerializeField] string itemsCategory = "[Category]";
        [SerializeField] List<VanityShopItem> vanityItemsShopList = new List<VanityShopItem>();

        public string ItemsCategory
        {
            get
            {
                return itemsCategory;
            }
        }

        /// <summary>
        /// The getter returns the serialized list object itself, so items that callers add or
        /// remove through it change this shop's own list.
        /// </summary>
        public List<VanityShopItem> VanityItemsShopList
        {
            get
            {
                return vanityItemsShopList;
            }
        }
    }
}
