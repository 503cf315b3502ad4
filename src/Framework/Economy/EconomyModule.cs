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
            get { return this.economyService.OnGameWalletUpdate; }
            set { this.economyService.OnGameWalletUpdate = value; }
        }

        public UnityAction OnGameWalletSwitched
        {
            get { return this.economyService.OnGameWalletSwitched; }
            set { this.economyService.OnGameWalletSwitched = value; }
        }

        public UnityAction OnNotEnaughCurrency { get; set; }

        public UnityAction<string> OnVanityItemBought
        {
            get { return this.economyService.OnVanityItemBought; }
            set { this.economyService.OnVanityItemBought = value; }
        }

        public UnityAction<long> OnSoftCurrencyUpdate
        {
            get { return this.economyService.OnSoftCurrencyUpdate; }
            set { this.economyService.OnSoftCurrencyUpdate = value; }
        }

        public PlayerGameWalletSave PlayerGameWallet
        {
            get { return this.playerGameWallet; }
        }

        private void Awake()
        {
            this.economyService = new EconomyService();
        }

        /// <summary>
        /// Each game has its own wallet, so a change of game lets go of the wallet held.
        /// </summary>
        public void InitializeModule()
        {
            HFramework.Config.OnCurrentGameConfigChanged += gameName => this.SetupGameWallet(null);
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

            UnityPurchasing.Initialize(this.economyService, builder);
        }

        public void SetIAPLocalizedPrice(HardCurrencyShopItem item)
        {
            this.economyService.SetIAPLocalizedPrice(item);
        }

        public void SetIAPLocalizedPrice(SoftCurrencyShopItem item)
        {
            this.economyService.SetIAPLocalizedPrice(item);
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
            return this.GetSoftCurrency() >= item.Price;
        }

        public bool BuyVanityItem(VanityShopItem itemToBuy, string category)
        {
            if (!this.CanBuyItem(itemToBuy))
            {
                if (this.OnNotEnaughCurrency != null)
                {
                    this.OnNotEnaughCurrency();
                }

                return false;
            }

            this.economyService.BuyVanityItem(itemToBuy, category);
            return true;
        }

        /// <summary>
        /// True when the purchase went to the store; the currency comes when the store answers
        /// paid.
        /// </summary>
        public bool BuyCurrency(SoftCurrencyShopItem itemToBuy)
        {
            if (!this.economyService.IsStoreReady)
            {
                return false;
            }

            this.economyService.BuySoftCurrency(itemToBuy);
            return true;
        }

        public void SetupGameWallet(PlayerGameWalletSave gameWallet)
        {
            this.playerGameWallet = gameWallet;
            this.economyService.SetupPlayerWallet(gameWallet);
        }
    }
}
