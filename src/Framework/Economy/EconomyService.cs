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
    /// Changes the current game's wallet for purchases and listens to the store. The store answers
    /// later, so purchases report through the events rather than a result.
    /// </summary>
    public class EconomyService : IEconomyService, IStoreListener
    {
        private PlayerGameWalletSave gameWallet;
        private IStoreController store;

        /// <summary>
        /// The currency pack of each purchase the store has not answered yet.
        /// </summary>
        private readonly Dictionary<string, SoftCurrencyShopItem> purchases = new Dictionary<string, SoftCurrencyShopItem>();

        public UnityAction<PlayerGameWalletSave> OnGameWalletUpdate { get; set; }
        public UnityAction<string> OnVanityItemBought { get; set; }
        public UnityAction<long> OnSoftCurrencyUpdate { get; set; }
        public UnityAction OnGameWalletSwitched { get; set; }

        public bool IsStoreReady
        {
            get { return store != null; }
        }

        /// <summary>
        /// Every change of the wallet's balance goes out as a soft currency and a wallet update. A
        /// null wallet only lets go of the old one; the next wallet read sets up the new one.
        /// A new wallet's balance goes out as a soft currency update, so counters show it at once.
        /// </summary>
        public void SetupPlayerWallet(PlayerGameWalletSave gameWallet)
        {
            if (this.gameWallet != null)
            {
                this.gameWallet.OnCurrencyUpdate -= OnCurrencyUpdate;
            }

            this.gameWallet = gameWallet;
            if (gameWallet != null)
            {
                gameWallet.OnCurrencyUpdate += OnCurrencyUpdate;
                if (OnGameWalletSwitched != null)
                {
                    OnGameWalletSwitched();
                }

                if (OnSoftCurrencyUpdate != null)
                {
                    OnSoftCurrencyUpdate(gameWallet.GameCurrency);
                }
            }
        }

        /// <summary>
        /// The item is added first: AddVanityItem doesn't save a new category, and the currency
        /// change that follows saves the wallet with the item in it.
        /// </summary>
        public void BuyVanityItem(VanityShopItem itemToBuy, string category)
        {
            PlayerGameWalletSave wallet = HCommon.Save.GetGameWallet();
            wallet.AddVanityItem(category, itemToBuy.ID);
            wallet.RemoveCurrency(itemToBuy.Price);
            if (OnVanityItemBought != null)
            {
                OnVanityItemBought(itemToBuy.ID);
            }
        }

        public void BuySoftCurrency(SoftCurrencyShopItem itemToBuy)
        {
            purchases[itemToBuy.ID] = itemToBuy;
            store.InitiatePurchase(itemToBuy.ID);
        }

        public void SetIAPLocalizedPrice(SoftCurrencyShopItem item)
        {
            string price = GetLocalizedPrice(item.ID);
            if (price != null)
            {
                item.LocalizedPrice = price;
            }
        }

        public void SetIAPLocalizedPrice(HardCurrencyShopItem item)
        {
            string price = GetLocalizedPrice(item.ID);
            if (price != null)
            {
                item.LocalizedPrice = price;
            }
        }

        public void OnInitialized(IStoreController controller)
        {
            store = controller;
        }

        /// <summary>
        /// The receipt is recorded before the credit, so the save that the credit makes holds it,
        /// and a merge with another device counts the purchase once.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(Product product)
        {
            SoftCurrencyShopItem item;
            if (purchases.TryGetValue(product.id, out item))
            {
                purchases.Remove(product.id);
                PlayerGameWalletSave wallet = HCommon.Save.GetGameWallet();
                wallet.RecordIAPTransactionData(product.transactionID, item.Amount);
                wallet.AddIAPCurrency(item.Amount);
            }

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            purchases.Remove(product.id);
            Debug.LogWarningFormat("Purchase of {0} failed: {1}", product.id, reason);
        }

        private string GetLocalizedPrice(string productId)
        {
            Product product = store == null ? null : store.WithID(productId);
            return product == null ? null : product.localizedPriceString;
        }

        private void OnCurrencyUpdate(long amount)
        {
            if (OnSoftCurrencyUpdate != null)
            {
                OnSoftCurrencyUpdate(amount);
            }

            if (OnGameWalletUpdate != null)
            {
                OnGameWalletUpdate(gameWallet);
            }
        }
    }
}
