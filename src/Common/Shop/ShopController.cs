using H.Framework;
using H.Framework.Config;
using UnityEngine;

namespace H.Common.Shop
{
    /// <summary>
    /// Soft currency is the only currency, kept in the current game's wallet; any other type can
    /// be neither read nor changed.
    /// </summary>
    public class ShopController : MonoBehaviour, IShopController
    {
        public long GetCurrency(CurrencyType type)
        {
            return type == CurrencyType.Soft ? HFramework.Economy.GetSoftCurrency() : 0;
        }

        public bool TryAddCurrency(CurrencyType type, long amount)
        {
            if (type != CurrencyType.Soft)
            {
                return false;
            }

            HCommon.Save.GetGameWallet().AddCurrency(amount);
            return true;
        }

        /// <summary>
        /// The wallet itself lets the balance go below zero, so the check is made here.
        /// </summary>
        public bool TryRemoveCurrency(CurrencyType type, long amount)
        {
            if (type != CurrencyType.Soft || this.GetCurrency(type) < amount)
            {
                return false;
            }

            HCommon.Save.GetGameWallet().RemoveCurrency(amount);
            return true;
        }

        public bool TryBuyItem(VanityShopItem item, string category)
        {
            return HFramework.Economy.BuyVanityItem(item, category);
        }

        public bool TryBuyItem(SoftCurrencyShopItem item)
        {
            return HFramework.Economy.BuySoftCurrency(item);
        }

        public VanityShop GetVanityShop(string category)
        {
            return HFramework.Economy.GetVanityShopLists().Find(x => x.ItemsCategory == category);
        }
    }
}
