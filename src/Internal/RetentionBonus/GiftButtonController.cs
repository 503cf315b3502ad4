/*
 * Drives the retention-bonus gift button by polling the HCommon.RetentionBonus service for the
 * seconds left to the next gift. Start fills in the icon, timer and cash-bonus text, then either
 * switches the animator to its enabled state or runs a real-time countdown coroutine.
 * TriggerEnableButton and TriggerDisableButton are reached only by name, and they refresh texts
 * and colors for each state. OnClick plays a currency or item animation, claims the gift and
 * passes the result to OnClaimGift. The object listens for the service's countdown-start and
 * last-item events and destroys itself after the last item.
 */
using System.Collections;
using System.Collections.Generic;
using H.Common;
using H.Common.RetentionBonus;
using H.Framework;
using H.Framework.Config;
using H.Framework.RetentionBonus;
using H.Internal.Windows;
using H.Internal.Windows.InGameWindows.CurrencyAddAnimation;
using H.Internal.Windows.RetentionBonus;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace H.Internal.RetentionBonus
{
	public class GiftButtonController : MonoBehaviour
	{
		/// <summary>
		/// The first two texts go to infoText and the third to timerText once a gift can be
		/// claimed.
		/// </summary>
		private const string GIFT_READY = "YOUR GIFT IS READY!";
		private const string GIFT_PENDING = "NEXT FREE GIFT";
		private const string CLAIM_USE = "CLAIM AND USE!";

		/// <summary>
		/// Animator parameter names, which must match the parameters in the button's animator
		/// controller.
		/// </summary>
		private const string BOOL_IS_ENABLED = "isGiftEnabled";
		private const string TRIGGER_FORCE_ENABLE = "forceEnabled";

		[Header("Colors")]
		[SerializeField]
		private Color readyColor;

		[SerializeField]
		private Color pendingColor;

		[Header("Button properties")]
		[SerializeField]
		private Animator giftbuttonAnimator;

		[SerializeField]
		private Image giftImage;

		[SerializeField]
		private Text infoText;

		[SerializeField]
		private Text timerText;

		[SerializeField]
		private Text cashBonusText;

		[SerializeField]
		private Image buttonImage;

		[SerializeField]
		private GameObject cashBonusContainer;

		[SerializeField]
		private AddCurrencyAnimation addCurrencyAnim;

		[SerializeField]
		private ItemRecieveAnimation itemRecieveAnim;

		/// <summary>
		/// OnClaimGift fires straight after ClaimGift; OnItemReciviedEnd fires only for item gifts,
		/// once their receive animation ends.
		/// </summary>
		public UnityAction<RecievedGift> OnClaimGift;
		public UnityAction<RecievedGift> OnItemReciviedEnd;


		/// <summary>
		/// Holds the last ClaimGift result so the item animation's end callback can pass it on.
		/// </summary>
		private RecievedGift recentlyClaimedItem;


		private void Awake()
		{
			// Destroy takes effect at the end of the frame, so the subscriptions below still run;
			// OnDestroy removes them.
			if (!HCommon.RetentionBonus.IsRetentionEnabled())
			{
				Destroy(gameObject);
			}

			HCommon.RetentionBonus.OnLastItemRecieved += OnLastItemRecieved;
			HCommon.RetentionBonus.OnNewCountdownStart += OnNewCountdownStart;
		}

		private void OnLastItemRecieved()
		{
			Destroy(gameObject);
		}

		private void Start()
		{
			// Readiness is sampled once here; zero or negative seconds left both count as ready.
			bool isGiftReady = HCommon.RetentionBonus.GetTimeLeftToGift() <= 0;
			SetupGiftButtonView();

			if (isGiftReady)
			{
				giftbuttonAnimator.SetTrigger(TRIGGER_FORCE_ENABLE);
				giftbuttonAnimator.SetBool(BOOL_IS_ENABLED, true);
				SetupRewardText(true);
			}
			else
			{
				// The pending path only recolors; the coroutine keeps the timer text current.
				buttonImage.color = pendingColor;
				StartCoroutine(UpdateTimer());
			}
		}

		private void SetupRewardText(bool isGiftReady)
		{
			infoText.text = isGiftReady ? GIFT_READY : GIFT_PENDING;
			buttonImage.color = isGiftReady ? readyColor : pendingColor;

			// When the gift is pending, timerText keeps the countdown that SetTimer wrote.
			if (!isGiftReady)
			{
				return;
			}

			timerText.text = CLAIM_USE;
		}

		private IEnumerator UpdateTimer()
		{
			// Polls the service once per real-time second, ignoring Time.timeScale; with 3 seconds
			// left it updates three times, exits, and sets the enabled bool.
			while (HCommon.RetentionBonus.GetTimeLeftToGift() > 0)
			{
				yield return new WaitForSecondsRealtime(1);
				SetTimer();
			}

			SetTimer();
			giftbuttonAnimator.SetBool(BOOL_IS_ENABLED, true);

		}

		private void SetupGiftButtonView()
		{
			// SetTimer does nothing when the gift is ready, so CLAIM_USE set by SetupRewardText is
			// not overwritten.
			SetTimer();
			SetupGiftIcon();
			SetTimer();
			SetCashBonusIfAble();
		}

		private void SetCashBonusIfAble()
		{
			if (IsCashBonusEnabled())
			{
				cashBonusContainer.SetActive(true);
				// With a bonus value of 50, this shows "+ 50".
				cashBonusText.text = $"+ {HCommon.RetentionBonus.GetCashBonusValue()}";
				cashBonusText.color = Color.white;
			}
			else
			{
				cashBonusContainer.SetActive(false);
			}
		}

		private static bool IsCashBonusEnabled()
		{
			// Any next bonus ID other than this literal is handled as an item gift.
			return HCommon.RetentionBonus.GetNextBonusID() == "cashID";
		}

		private void SetTimer()
		{
			// Leaves timerText unchanged at zero or below so the claim text stays visible.
			if (HCommon.RetentionBonus.GetTimeLeftToGift() <= 0)
			{
				return;
			}

			timerText.text = HCommon.RetentionBonus.GetTimeLeftString();
		}

		private void SetupGiftIcon()
		{
			List<VanityShop> vanityShopLists = Framework.HFramework.Economy.GetVanityShopLists();
			Sprite icon = GetSpriteForID(HCommon.RetentionBonus.GetNextBonusItem(), vanityShopLists);
			giftImage.sprite = icon;
		}

		private static Sprite GetSpriteForID(RetentionBonusItemBase nextGift, List<VanityShop> vanityShopLists)
		{
			// The soft-currency icon is the fallback for non-item gifts and for items not found in
			// the shop lists.
			Sprite defaultGiftIcon = Framework.HFramework.Config.GetConfig<GameEconomyConfig>().SoftCurrencyIcon;

			if (!(nextGift is RetentionBonusItem itemGift))
			{
				return defaultGiftIcon;
			}

			// Find takes the first category with a matching ItemsCategory, or null if none
			// matches.
			VanityShop targetCategory = vanityShopLists.Find(x => x.ItemsCategory == itemGift.itemCategory);

			if (targetCategory == null)
			{
				return defaultGiftIcon;
			}

			// Returns the icon of the first shop item whose ID equals the gift's ItemId.
			foreach (VanityShopItem shopItem in targetCategory.VanityItemsShopList)
			{
				if (shopItem.ID == itemGift.ItemId)
				{
					return shopItem.Icon;
				}
			}

			return defaultGiftIcon;
		}

		/// <summary>
		/// A new countdown clears the bool so the animator leaves its enabled state.
		/// </summary>
		private void OnNewCountdownStart()
		{
			giftbuttonAnimator.SetBool(BOOL_IS_ENABLED, false);
		}

		[UsedImplicitly]
		public void TriggerDisableButton()
		{
			StartCoroutine(UpdateTimer());
			SetupRewardText(false);
			SetupGiftButtonView();
		}

		[UsedImplicitly]
		public void TriggerEnableButton()
		{
			SetupRewardText(true);
			SetupGiftButtonView();
		}

		[UsedImplicitly]
		public void OnClick()
		{
			// The gift type and icon are read here, before ClaimGift runs further down.
			if (IsCashBonusEnabled())
			{
				Framework.Utils.Singleton<GameplayInterfaceController>.GetInstance().Hide();
				AddCurrencyAnimation currencyAnim = Instantiate(addCurrencyAnim);
				// worldPositionStays is false, so the animation keeps its prefab-local layout
				// under the customization window's parent.
				currencyAnim.transform.SetParent(HFramework.Windows.GetWindow<WindowCustomization>().transform.parent.transform, false);
				// Passes icon, current wallet amount, bonus amount and font, with Show as the
				// completion callback to restore the gameplay interface.
				currencyAnim.Play(new AnimParams(HCommon.Config.GetGameConfig().EconomyConfig.SoftCurrencyIcon,
				                                 HCommon.Save.GetGameWallet().GameCurrency,
				                                 HCommon.RetentionBonus.GetCashBonusValue(),
				                                 HCommon.Config.GetGameConfig().Font,
				                                 Framework.Utils.Singleton<GameplayInterfaceController>.GetInstance().Show));
			}
			else
			{
				// The interface stays hidden until OnGiftRecievedAnimEnd shows it again.
				Framework.Utils.Singleton<GameplayInterfaceController>.GetInstance().Hide();
				ItemRecieveAnimation itemReceiveAnim = Instantiate(itemRecieveAnim); 
				itemReceiveAnim.transform.SetParent(HFramework.Windows.GetWindow<WindowCustomization>().transform.parent.transform, false);
				itemReceiveAnim.StartAnimation(GetSpriteForID(HCommon.RetentionBonus.GetNextBonusItem(),
				                                              HCommon.Config.GetGameConfig().EconomyConfig.VanityShop),
				                               OnGiftRecievedAnimEnd);
			}

			// The claim runs as soon as the animation starts, without waiting for it to finish.
			recentlyClaimedItem = HCommon.RetentionBonus.ClaimGift();

			if (OnClaimGift != null)
			{
				OnClaimGift(recentlyClaimedItem);
			}
		}

		private void OnGiftRecievedAnimEnd()
		{
			Framework.Utils.Singleton<GameplayInterfaceController>.GetInstance().Show();

			if (OnItemReciviedEnd != null)
			{
				OnItemReciviedEnd(recentlyClaimedItem);
			}
		}

		private void OnDestroy()
		{
			// Unsubscribing is skipped while the application is quitting.
			if (GameController.IsQuitting)
			{
				return;
			}

			HCommon.RetentionBonus.OnNewCountdownStart -= OnNewCountdownStart;
			HCommon.RetentionBonus.OnLastItemRecieved -= OnLastItemRecieved;
		}
	}
}
