/*
 * Drives one customization shop button that shows a vanity item as unlocked, locked with a
 * soft-currency price, or as a retention gift, by setting Animator bools and switching the icon,
 * shadow and price tag. Prepare stores the category and item, picks the first view and subscribes
 * to the shop's item-update event, which re-evaluates only this item's ID; OnDestroy unsubscribes
 * unless the game is quitting. A click on an unlocked item reports the choice to the parent
 * WindowCustomization; on a locked non-gift item it tries a purchase and logs the result; a locked
 * gift item ignores the click.
 */
using System.Collections.Generic;
using DG.Tweening;
using H.Common;
using H.Common.Analytics;
using H.Common.RetentionBonus;
using H.Framework;
using H.Framework.Config;
using H.Framework.PlayerSave;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(Animator))]
    public class VanityItemButton : MonoBehaviour
    {
        /// <summary>
        /// Animator parameter names; they must match the parameters in the button's animator
        /// controller.
        /// </summary>
        private const string BOOL_IS_UNLOCKED = "isUnlocked";
        private const string BOOL_IS_SELECTED = "isSelected";
        private const string BOOL_IS_GIFT = "isGiftItem";

        public VanityShopItem Item => item;
        /// <summary>
        /// Setting the value also drives the Animator's selected bool, so selection visuals follow
        /// it.
        /// </summary>
        private bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                buttonAnimator.SetBool(BOOL_IS_SELECTED, value);
            }
        }
        /// <summary>
        /// A gift matches only when both item ID and category match, so the same ID in another
        /// category does not count.
        /// </summary>
        public bool IsChosenItem(RecievedGift gift)
        {
            return item.ID == gift.giftId && category == gift.giftCategory;
        }

        [SerializeField] private Image itemIcon;
        [SerializeField] private Image itemShadow;
        [SerializeField] private Text priceField;
        [SerializeField] private Image currencyIcon;
        [SerializeField] private Color lockedColor;

        private bool isSelected;
        private Animator buttonAnimator;
        /// <summary>
        /// Set by Prepare and used as the key for wallet lookups, selection and gift checks.
        /// </summary>
        private string category;
        private VanityShopItem item;

        void Awake()
        {
            buttonAnimator = GetComponent<Animator>();
            
        }

        /// <summary>
        /// Each call adds another OnVanityItemUpdate subscription, while OnDestroy removes one.
        /// </summary>
        public void Prepare(string category, VanityShopItem item, GameEconomyConfig economyConfig, PlayerGameWalletSave gameWallet)
        {
            this.category = category;
            this.item = item;

            PrepareItemView(item);
            HCommon.Shop.OnVanityItemUpdate += OnVanityItemUpdate;
        }
        /// <summary>
        /// Unlocked takes priority over gift, and gift over locked; a gift also needs retention to
        /// be enabled.
        /// </summary>
        private void PrepareItemView(VanityShopItem shopItem)
        {
            bool isUnlocked = IsItemUnlocked(HCommon.Save.GetGameWallet());
            buttonAnimator.SetBool(BOOL_IS_UNLOCKED, isUnlocked);

            if (isUnlocked)
            {
                SetButtonToUnlocked();
            }
            else if (IsGiftItem(shopItem, category))
            {
                SetButtonToReward();
            }
            else
            {
                SetButtonToLocked();
            }
        }

        private void SetButtonToReward()
        {
            buttonAnimator.SetBool(BOOL_IS_GIFT, true);
            // Here the gift check is true and the item locked, so the gift icon is shown without a
            // shadow.
            SetupImages(IsGiftItem(item, category), false);
            SetupPrice(Item, false);
        }

        /// <summary>
        /// An update can switch this button between the unlocked and locked views only, never to
        /// the gift view.
        /// </summary>
        private void OnVanityItemUpdate(string itemId)
        {
            if(!itemId.Equals(item.ID))
            {
                return;
            }
            PlayerGameWalletSave gameWallet = HCommon.Save.GetGameWallet();
            if (IsItemUnlocked(gameWallet))
            {
                SetButtonToUnlocked();
            }
            else
            {
                SetButtonToLocked();
            }
        }

        public void UpdateSelectState(Dictionary<string, List<string>> selectedItems)
        {
            // A category missing from the dictionary leaves the button unselected.
            IsSelected = selectedItems.ContainsKey(category) && selectedItems[category].Contains(item.ID);
        }

        private bool IsItemUnlocked(PlayerGameWalletSave gameWallet)
        {
            List<string> unlockedItems = gameWallet.GetVanityItems(category);
            // Free items count as unlocked unless they are gifts, so a free gift stays locked
            // until the wallet lists it; a null wallet list leaves only the free check.
            return (item.Price == 0 && !IsGiftItem(item, category))
                || (unlockedItems != null && unlockedItems.Contains(item.ID));
        }

        public void SetButtonToUnlocked()
        {
            buttonAnimator.SetBool(BOOL_IS_UNLOCKED, true);
            SetupImages(IsGiftItem(item, category), true);
            SetupPrice(Item, true);
        }

        private void SetupImages(bool isReward, bool isUnlocked)
        {
            // A locked gift with retention enabled shows the gift icon and hides the shadow; every
            // other case shows the item icon with its shadow.
            if (isReward && !isUnlocked && HCommon.RetentionBonus.IsRetentionEnabled())
            {
                SetupItemImages(HCommon.Config.GetGameConfig().EconomyConfig.GiftIcon);
                SetupShadow(false);
                return;
            }

            SetupShadow(true);
            SetupItemImages(Item.Icon);
            // Only locked, non-gift items are tinted with lockedColor; unlocked or gift items stay
            // white.
            SetupItemColor(!isUnlocked && !isReward);
        }

        private void SetupShadow(bool isEnabled)
        {
            itemShadow.gameObject.SetActive(isEnabled);
        }

        private void SetupItemColor(bool isGray)
        {
            itemIcon.color = isGray ? lockedColor : Color.white;
        }

        private void SetupItemImages(Sprite sprite)
        {
            itemIcon.sprite = sprite;
            // Icon and shadow share the same sprite, both keeping the sprite's aspect ratio.
            itemShadow.sprite = sprite;
            itemIcon.preserveAspect = true;
            itemShadow.preserveAspect = true;
        }

        private void SetButtonToLocked()
        {
            buttonAnimator.SetBool(BOOL_IS_UNLOCKED, false);
            SetupImages(false, false);
            SetupPrice(item, false);
        }

        private void SetupPrice(VanityShopItem shopItem, bool isUnlocked)
        {
            // Unlocked items, and gifts while retention is on, show no price tag.
            if (ShouldHidePriceTag(shopItem, isUnlocked))
            {
                priceField.gameObject.SetActive(false);
                currencyIcon.gameObject.SetActive(false);
                return;
            }

            priceField.gameObject.SetActive(true);
            currencyIcon.gameObject.SetActive(true);

            GameEconomyConfig economyConfig = HCommon.Config.GetGameConfig().EconomyConfig;
            currencyIcon.sprite = economyConfig.SoftCurrencyIcon;
            // The price is shown as a whole number, for example 150 becomes "150", next to the
            // soft-currency icon.
            priceField.text = item.Price.ToString("0");
        }

        private bool ShouldHidePriceTag(VanityShopItem shopItem, bool isUnlocked)
        {
            // && binds tighter than ||, so this reads isUnlocked || (gift && retention enabled).
            return isUnlocked || IsGiftItem(shopItem, category) && HCommon.RetentionBonus.IsRetentionEnabled();
        }

        public void TriggerReciviedAnim()
        {
            buttonAnimator.SetTrigger("reciviedAnim");
        }

        /// <summary>
        /// Puts the real item icon on both images whatever the gift state, then hides the price tag
        /// only when ShouldHidePriceTag holds, otherwise leaving its visibility unchanged.
        /// </summary>
        [UsedImplicitly]
        public void SwapView()
        {
            itemIcon.sprite = item.Icon;
            itemShadow.sprite = item.Icon;
            itemIcon.preserveAspect = true;
            itemShadow.preserveAspect = true;

            if (!ShouldHidePriceTag(item, IsItemUnlocked(HCommon.Save.GetGameWallet())))
            {
                return;
            }

            priceField.gameObject.SetActive(false);
            currencyIcon.gameObject.SetActive(false);
        }

        [UsedImplicitly]
        public void OnClick()
        {
            PlayerGameWalletSave gameWallet = HCommon.Save.GetGameWallet();
            if (!IsItemUnlocked(gameWallet))
            {
                if (IsGiftItem(item, category))
                {
                    return;
                }

                // A successful purchase already sends the choice event and the click, so this
                // branch only logs the outcome.
                if (!TryBuyItem())
                {
                    LogTryUnlockItemEvent(item, "preset_locked", AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_CUSTOM);
                    HCommon.Audio.PlaySFX(SFXType.Locked);
                    return;
                }
                LogTryUnlockItemEvent(item, "preset_unlocked", AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_CUSTOM, true);
            }
            else
            {
                SendClickEvent();
            }
        }

        /// <summary>
        /// The item price is logged as its value, and as chips spent only on success; the event
        /// goes to all three analytics targets.
        /// </summary>
        private void LogTryUnlockItemEvent(VanityShopItem shopItem, string eventName, string st1Value, string st2Value, bool success = false)
        {
            Dictionary<string, object> eventValues = new Dictionary<string, object>
            {
                {AnalyticsConst.PARAM_PRESET_ID, shopItem.ID},
                {AnalyticsConst.PARAM_VALUE, shopItem.Price}
            };
            if (success)
            {
                eventValues.Add(AnalyticsConst.PARAM_CHIPS_SPENT, shopItem.Price);
            }

            HCommon.Analytics.LogCustomEvent(new CustomEventData(eventName, st1Value, st2Value, eventValues,
                AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
        }

        private bool TryBuyItem()
        {
            // On success the choice is reported first, then the shop chain action runs for this
            // button and the game is told a customization was bought.
            bool buySuccessfull = HCommon.Shop.TryBuyItem(item, category);
            if (buySuccessfull)
            {
                SendClickEvent();
                Internal.Listeners.ShopChainActionListener.TryProcessChainActionOnBuy(gameObject);
                HCommon.Game.CustomizationBought();
            }

            return buySuccessfull;
        }

        private void SendClickEvent()
        {
            LogChoosePresetEvent("preset_chosen", Item.ID);

            // Requires a WindowCustomization among the button's parents.
            WindowCustomization window = GetComponentInParent<WindowCustomization>();
            window.OnClickItemButton(category, item.ID);
            buttonAnimator.SetTrigger("Click");
        }

        private void LogChoosePresetEvent(string eventName, string itemId)
        {
            Dictionary<string, object> values = new Dictionary<string, object>
            {
                {AnalyticsConst.PARAM_VALUE, 1},
                {AnalyticsConst.PARAM_PRESET_ID, itemId}
            };
            HCommon.Analytics.LogCustomEvent(new CustomEventData(eventName, AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_CUSTOM, values,
                AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
        }

        private bool IsGiftItem(VanityShopItem shopItem, string itemCategory)
        {
            // With retention disabled no item is a gift, whatever the item.
            return HCommon.RetentionBonus.IsRetentionEnabled() && HCommon.RetentionBonus.IsRetentionItem(shopItem, itemCategory);
        }

        private void OnDestroy()
        {
            // During quit the unsubscription is skipped.
            if (!GameController.IsQuitting)
            {
                H.Common.HCommon.Shop.OnVanityItemUpdate -= OnVanityItemUpdate;
            }
        }
    }
}
