/*
 * Reads and changes currency balances and buys shop items or currency.
 */
using H.Framework.Config;

namespace H.Common
{
    public interface IShopController
    {
        long GetCurrency(CurrencyType type);
        /// <summary>
        /// Each Try call reports through its bool result whether the change or purchase happened.
        /// </summary>
        bool TryAddCurrency(CurrencyType type, long amount);
        bool TryRemoveCurrency(CurrencyType type, long amount);
        
        bool TryBuyItem(VanityShopItem item, string category);
        bool TryBuyItem(SoftCurrencyShopItem item);
        /// <summary>
        /// The vanity shop is fetched by category, the same string given to TryBuyItem.
        /// </summary>
        VanityShop GetVanityShop(string category);
    }
}
