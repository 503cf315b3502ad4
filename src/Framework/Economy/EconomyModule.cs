using System.Collections.Generic;
using H.Common;
using H.Framework.Config;
using H.Framework.PlayerSave;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace H.Framework.Economy
{
    /// <summary>
    /// Gives the economy service's purchases their checks and results. The wallet is the current
    /// game's and user's: it is read through HCommon.Save, which loads it when none is set up.
    /// </summary>
    public class EconomyModule : MonoBehaviour
    {
        private EconomyService economyService;
        private PlayerGameWalletSave playerGameWallet;

        public UnityAction<PlayerGameWalletSave> OnGameWalletUpdate
        {
            get { return economyService.OnGameWalletUpdate; }
            set { economyService.OnGameWalletUpdate = value; }
        }

        public UnityAction OnGameWalletSwitched
        {
            get { return economyService.OnGameWalletSwitched; }
            set { economyService.OnGameWalletSwitched = value; }
        }

        public UnityAction OnNotEnaughCurrency { get; set; }

        public UnityAction<string> OnVanityItemBought
        {
            get { return economyService.OnVanityItemBought; }
            set { economyService.OnVanityItemBought = value; }
        }

        public UnityAction<long> OnSoftCurrencyUpdate
        {
            get { return economyService.OnSoftCurrencyUpdate; }
            set { economyService.OnSoftCurrencyUpdate = value; }
        }

        public PlayerGameWalletSave PlayerGameWallet
        {
            get { return playerGameWallet; }
        }

        private void Awake()
        {
            economyService = new EconomyService();
        }

        /// <summary>
        /// Each game has its own wallet, so a change of game lets go of the wallet held.
        /// </summary>
        public void InitializeModule()
        {
            HFramework.Config.OnCurrentGameConfigChanged += gameName => SetupGameWallet(null);
        }

        /// <summary>
        /// The store sells the game's currency packs; it may get no items before a game is set.
        /// </summary>
        public void SetupIAPService(List<SoftCurrencyShopItem> items)
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance();
            foreach (SoftCurrencyShopItem item in items ?? new List<SoftCurrencyShopItem>())
            {
                builder.AddProduct(item.ID, ProductType.Consumable);
            }

            UnityPurchasing.Initialize(economyService, builder);
        }

        public void SetIAPLocalizedPrice(HardCurrencyShopItem item)
        {
            economyService.SetIAPLocalizedPrice(item);
        }

        public void SetIAPLocalizedPrice(SoftCurrencyShopItem item)
        {
            economyService.SetIAPLocalizedPrice(item);
        }

        public long GetSoftCurrency()
        {
            return HCommon.Save.GetGameWallet().GameCurrency;
        }

        public List<string> GetItems(string category)
        {
            return HCommon.Save.GetGameWallet().GetVanityItems(category);
        }

        public List<VanityItemsCategory> GetItems()
        {
            return HCommon.Save.GetGameWallet().VanityItemsInCategoriesPossetion;
        }

        public bool CanBuyItem(VanityShopItem item)
        {
            return GetSoftCurrency() >= item.Price;
        }

        public bool BuyVanityItem(VanityShopItem itemToBuy, string category)
        {
            if (!CanBuyItem(itemToBuy))
            {
                if (OnNotEnaughCurrency != null)
                {
                    OnNotEnaughCurrency();
                }

                return false;
            }

            economyService.BuyVanityItem(itemToBuy, category);
            return true;
        }

        /// <summary>
        /// True when the purchase went to the store; the currency comes when the store answers
        /// paid.
        /// </summary>
        public bool BuyCurrency(SoftCurrencyShopItem itemToBuy)
        {
            if (!economyService.IsStoreReady)
            {
                return false;
            }

            economyService.BuySoftCurrency(itemToBuy);
            return true;
        }

        public void SetupGameWallet(PlayerGameWalletSave gameWallet)
        {
            playerGameWallet = gameWallet;
            economyService.SetupPlayerWallet(gameWallet);
        }
    }
}
