/*
 * Wallet and purchase contract: loads the player wallet, buys vanity items and soft currency, and
 * sets localized store prices.
 */
using H.Framework.Config;
using H.Framework.PlayerSave;
using UnityEngine.Events;

namespace H.Framework.Economy
{
    public interface IEconomyService
    {
        /// <summary>
        /// Each callback receives the updated wallet, the bought item's string or the new soft
        /// currency balance; the wallet-switch callback takes no argument.
        /// </summary>
        UnityAction<PlayerGameWalletSave> OnGameWalletUpdate { get; set; }
        UnityAction<string> OnVanityItemBought { get; set; }
        UnityAction<long> OnSoftCurrencyUpdate { get; set; }
        UnityAction OnGameWalletSwitched { get; set;}
        void SetupPlayerWallet(PlayerGameWalletSave gameWallet);
        void BuyVanityItem(VanityShopItem itemToBuy, string category);
        void BuySoftCurrency(SoftCurrencyShopItem itemToBuy);

        /// <summary>
        /// One overload takes soft currency items and one takes hard currency items.
        /// </summary>
        void SetIAPLocalizedPrice(SoftCurrencyShopItem item);
        void SetIAPLocalizedPrice(HardCurrencyShopItem item);
    }
}
