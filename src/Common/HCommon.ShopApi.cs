using System.Collections.Generic;
using H.Common.Shop;
using H.Framework;
using H.Framework.Config;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Shop object to call shop related functions accordingly. Contains shop functionality.
        /// </summary>
        public static class Shop
        {
            /// <summary>
            /// Lazily set by InitShopController.
            /// </summary>
            private static IShopController shopController;

            /// <summary>
            /// Access runs InitShopController first.
            /// </summary>
            private static IShopController ShopController
            {
                get
                {
                    // Creates the controller if needed.
                    InitShopController();
                    // Not null after init.
                    return shopController;
                }
            }

            /// <summary>
            /// Called when soft currency is updated. Called on restore last transaction (Apple).
            /// </summary>
            public static UnityEngine.Events.UnityAction<long> OnSoftCurrencyUpdate
            {
                get
                {
                    // Lives on HFramework.Economy.
                    return HFramework.Economy.OnSoftCurrencyUpdate;
                }
                set
                {
                    // Replaces earlier handlers.
                    HFramework.Economy.OnSoftCurrencyUpdate = value;
                }
            }

            /// <summary>
            /// Called when vanity item is updated. Called on restore last transaction (Apple).
            /// </summary>
            public static UnityAction<string> OnVanityItemUpdate
            {
                get
                {
                    // Maps to OnVanityItemBought.
                    return HFramework.Economy.OnVanityItemBought;
                }
                set
                {
                    // Replaces earlier handlers.
                    HFramework.Economy.OnVanityItemBought = value;
                }
            }

            /// <summary>
            /// Returns all current hard currency shop items.
            /// </summary>
            public static List<HardCurrencyShopItem> GetHardCurrencyShopItems()
            {
                // Straight from the economy.
                return HFramework.Economy.GetHardCurrencyShopItems();
            }

            /// <summary>
            /// Returns all current soft currency shop items.
            /// </summary>
            public static List<SoftCurrencyShopItem> GetSoftCurrencyShopItems()
            {
                // Straight from the economy.
                return HFramework.Economy.GetSoftCurrencyShopItems();
            }

            /// <summary>
            /// Returns list of vanity shop items without any specified category.
            /// </summary>
            public static List<VanityShop> GetVanityShops()
            {
                // Straight from the economy.
                return HFramework.Economy.GetVanityShopLists();
            }

            /// <summary>
            /// Returns list of all vanity item shops with category.
            /// </summary>
            public static VanityShop GetVanityShop(string category)
            {
                // Goes through the controller.
                return ShopController.GetVanityShop(category);
            }

            /// <summary>
            /// Try buying VanityShopItem with soft currency. Returns true if bought, false if not bought.
            /// </summary>
            public static bool TryBuyItem(VanityShopItem item, string category)
            {
                // The result is the controller's decision.
                return ShopController.TryBuyItem(item, category);
            }

            /// <summary>
            /// Try buying VanityShopItem with soft currency. Returns true if bought, false if not bought.
            /// </summary>
            public static bool TryBuyItem(SoftCurrencyShopItem item)
            {
                // Overload for soft currency items.
                return ShopController.TryBuyItem(item);
            }

            /// <summary>
            /// Returns current soft currency value.
            /// </summary>
            public static long GetSoftCurrency()
            {
                // Always the soft currency.
                return ShopController.GetCurrency(CurrencyType.Soft);
            }

            /// <summary>
            /// Try removing soft currency with amount. Returns true if currency was removed, false if it can't be removed (not enough funds).
            /// </summary>
            public static bool TryRemoveSoftCurrency(long amount)
            {
                // False when there is not enough.
                return ShopController.TryRemoveCurrency(CurrencyType.Soft, amount);
            }

            /// <summary>
            /// Adds soft currency with specified amount. Amount should never be negative!
            /// </summary>
            public static bool TryAddSoftCurrency(long amount)
            {
                // Amount is passed through unchanged.
                return ShopController.TryAddCurrency(CurrencyType.Soft, amount);
            }

            /// <summary>
            /// Finds an existing controller, otherwise creates one.
            /// </summary>
            internal static void InitShopController()
            {
                // An existing one in the scene is reused.
                if (shopController == null)
                    shopController = GameObjectHelper.FindController<IShopController, ShopController>();
                // Created under the name "ShopController".
                if (shopController == null)
                    shopController = GameObjectHelper.AddController<IShopController, ShopController>("ShopController", true);
            }
        }
    }
}
