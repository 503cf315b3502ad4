/*
 * Holds the hard currency shop's items as a config asset, which can be created from the editor's
 * create menu like the other configs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace H.Framework.Config
{
    [CreateAssetMenu(fileName = "HubEconomyConfig.asset", menuName = "Dorrania/Config/HubEconomyConfig")]
    public class HubEconomyConfig : AbstractConfig
    {
        [SerializeField] List<HardCurrencyShopItem> hardCurrencyShopItems = new List<HardCurrencyShopItem>();

        public List<HardCurrencyShopItem> HardCurrencyShopItems
        {
            get
            {
                // Returns the list itself, not a copy, so a caller that edits it edits the
                // config's list.
                return hardCurrencyShopItems;
            }
        }
    }
}
