/*
 * Builds and manages a scrollable list of vanity item buttons, one category block per vanity shop.
 * On each show it logs an open event, clears both list containers, and picks a window size and
 * list container from the shop and item counts. It then spawns the buttons, marks selected items
 * using the game save passed to Prepare, and scrolls to the top once the open animation has
 * finished. When retention bonuses are enabled it listens to gift events to unlock, click and
 * animate matching buttons. An economy config update rebuilds the whole list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using H.Common;
using H.Common.Analytics;
using H.Common.RetentionBonus;
using H.Framework.Config;
using H.Framework.PlayerSave;
using H.Framework.Windows.Extensions;
using H.Internal.RetentionBonus;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using HInternal = H.Internal.HInternal;

namespace H.Internal.Windows
{
	public class WindowCustomization : WindowFromPoint
	{
		/// <summary>
		/// Null until Prepare is called, and RefreshSelectStates does nothing while it is null.
		/// </summary>
		private GameSaveData gameSave;
		
		[SerializeField]
		private ScrollRect smallListContainer;

		[SerializeField]
		private ScrollRect fullScreenListContainer;
		
		/// <summary>
		/// Whichever of the two scroll rects PrepareItems activated; the layout and scroll reset
		/// act on this one.
		/// </summary>
		private ScrollRect currentListContainer;

		[SerializeField]
		private GameObject categoryHeaderPrefab;

		[SerializeField]
		private GameObject categoryContainerPrefab;

		[SerializeField]
		private GameObject buttonPrefab;

		[SerializeField]
		private GiftButtonController giftButtonController;

		[SerializeField]
		private RectTransform topPanelHolder;
		
		/// <summary>
		/// Holds the buttons spawned by the latest build; it is cleared along with the container
		/// contents before each rebuild.
		/// </summary>
		private List<VanityItemButton> itemButtons = new List<VanityItemButton>();

		/// <summary>
		/// Two or more shops get the taller window and the full-screen list; a single shop gets the
		/// taller window with the small list only if it has seven or more items.
		/// </summary>
		private const int BIGGER_VERSIONS_MIN_CATEGORIES_COUNT = 2;
		private const int BIGGER_VERSIONS_MIN_ITEMS_COUNT = 7;
		
		[SerializeField]
		private float biggerWindowHeight;

		/// <summary>
		/// Cached so the remote-config subscription made in PrepareItems can be removed later.
		/// </summary>
		private GameEconomyConfig gameEconomy;

		public void Prepare(GameSaveData gameSave)
		{
			this.gameSave = gameSave;
			// Applies the selection to any buttons already built; the build path calls it again
			// after spawning.
			RefreshSelectStates();
		}

		protected override void OnShow()
		{
			base.OnShow();
			LogOpenCustomizationEvent();
			
			BuildItemsList();
			// Runs after BuildItemsList because it sizes whichever container that build selected.
			PrepareTopContainer();

			if (!HCommon.RetentionBonus.IsRetentionEnabled())
			{
				return;
			}
			
			// These handlers are added on every show when retention is enabled; OnHide removes
			// them.
			giftButtonController.OnClaimGift += OnClaimGift;
			giftButtonController.OnItemReciviedEnd += OnItemReciviedEnd;
			HCommon.RetentionBonus.OnLastItemRecieved += OnLastItemRecieved;
		}

		private void OnLastItemRecieved()
		{
			PrepareTopContainer();
		}

		private void PrepareTopContainer()
		{
			// Changes the layout only when retention reports disabled: the top panel becomes 100
			// high at y -50, and the list moves down 65 with its size delta set to -125.
			if (HCommon.RetentionBonus.IsRetentionEnabled())
			{
				return;
			}
			
			if (topPanelHolder == null || currentListContainer == null)
			{
				return;
			}
			
			topPanelHolder.sizeDelta = new Vector2(topPanelHolder.sizeDelta.x, 100);
			topPanelHolder.anchoredPosition = new Vector2(topPanelHolder.anchoredPosition.x, -50);

			var containerRect = currentListContainer.gameObject.GetComponent<RectTransform>();
			containerRect.anchoredPosition = new Vector2(0, -65);
			containerRect.sizeDelta = new Vector2(0, -125);
		}

		/// <summary>
		/// Plays the received animation on the first button of the chosen gift item, then stops.
		/// </summary>
		private void OnItemReciviedEnd(RecievedGift gift)
		{
			foreach (var itemButton in itemButtons)
			{
				if (!itemButton.IsChosenItem(gift))
				{
					continue;
				}

				itemButton.TriggerReciviedAnim();

				return;
			}
		}

		private void OnClaimGift(RecievedGift recievedGift)
		{
			// Unlike OnItemReciviedEnd, this unlocks every matching button and then calls its
			// OnClick.
			foreach (var itemButton in itemButtons)
			{
				if (itemButton.IsChosenItem(recievedGift))
				{
					itemButton.SetButtonToUnlocked();
					itemButton.OnClick();
				}
			}
		}

		protected override void OnHide()
		{
			base.OnHide();
			// The gift button is gone once the last gift was received.
			if (giftButtonController != null)
			{
				giftButtonController.OnClaimGift -= OnClaimGift;
				giftButtonController.OnItemReciviedEnd -= OnItemReciviedEnd;
			}
			HCommon.RetentionBonus.OnLastItemRecieved -= OnLastItemRecieved;
		}

		private void BuildItemsList()
		{
			// Each call also empties itemButtons, so the list is rebuilt from scratch.
			ClearOldContent(smallListContainer.content);
			ClearOldContent(fullScreenListContainer.content);
			PrepareItems();

			// The wait equals the window's show delay plus its open animation duration, so the
			// scroll reset lands after the window has opened.
			StartCoroutine(ResetListPosition(showDelay + openAnimationDuration));
		}
		
		private void ClearOldContent(Transform content)
		{
			// Unity defers Destroy to the end of the frame, so the old children still exist while
			// the new ones are spawned this frame.
			for (var i = content.childCount - 1; i >= 0; i--)
			{
				var child = content.GetChild(i);
				Destroy(child.gameObject);
			}
			itemButtons.Clear();
		}

		private void PrepareItems()
		{
			var shops = HCommon.Shop.GetVanityShops();

			// With no shops nothing is built, neither container is switched, and no config
			// subscription is made.
			if (shops.Count == 0)
			{
				return;
			}

			if (shops.Count >= BIGGER_VERSIONS_MIN_CATEGORIES_COUNT)
			{
				SetToBiggerWindow();
				SetToFullScreenList();
			}
			else if (shops.Any(q => q.VanityItemsShopList.Count >= BIGGER_VERSIONS_MIN_ITEMS_COUNT))
			{
				SetToBiggerWindow();
				SetToSmallList();
			}
			else
			{
				SetToSmallList();
			}
			
			gameEconomy = HCommon.Config.GetGameConfig().EconomyConfig;
			// Subscribed on each build; OnEconomyConfigUpdate drops it before rebuilding, and
			// OnDestroy drops it otherwise.
			gameEconomy.OnRemoteConfigUpdate += OnEconomyConfigUpdate;

			var gameWallet = HCommon.Save.GetGameWallet();
			// The first shop never gets a header, and later shops get one only when there are
			// several, e.g. three shops give headers before the second and third.
			var shouldSpawnCategoryHeaders = false;
			foreach (var shop in shops)
			{
				PrepareCategoryItems(shop, gameEconomy, gameWallet, shouldSpawnCategoryHeaders);
				shouldSpawnCategoryHeaders = shops.Count > 1;
			}
			
			RefreshSelectStates();
		}

		private void SetToSmallList()
		{
			currentListContainer = smallListContainer;

			smallListContainer.gameObject.SetActive(true);
			fullScreenListContainer.gameObject.SetActive(false);
		}

		private void SetToFullScreenList()
		{
			currentListContainer = fullScreenListContainer;
			
			fullScreenListContainer.gameObject.SetActive(true);
			smallListContainer.gameObject.SetActive(false);
		}

		private void PrepareCategoryItems(VanityShop shop, GameEconomyConfig economyConfig, PlayerGameWalletSave gameWallet, bool shouldSpawnCategoryHeaders)
		{
			// Uses the container chosen by PrepareItems, so the SetTo…List calls must run first.
			var list = currentListContainer;
			if (shouldSpawnCategoryHeaders)
			{
				Instantiate(categoryHeaderPrefab, list.content);
			}

			var category = Instantiate(categoryContainerPrefab, list.content);
			var categoryTransform = category.transform;
			foreach (var item in shop.VanityItemsShopList)
			{
				var button = Instantiate(buttonPrefab, categoryTransform);
				var itemButton = button.GetComponent<VanityItemButton>();

				itemButton.Prepare(shop.ItemsCategory, item, economyConfig, gameWallet);
				itemButtons.Add(itemButton);
			}
		}

		private void SetToBiggerWindow()
		{
			var selfTransform = GetComponent<RectTransform>();
			// Only the height changes, to the serialized biggerWindowHeight; the width is kept.
			selfTransform.sizeDelta = new Vector2(selfTransform.sizeDelta.x, biggerWindowHeight);
		}

		private IEnumerator ResetListPosition(float delay)
		{
			// The wait uses real time, so a paused time scale does not delay it.
			yield return new WaitForSecondsRealtime(delay);
			// This covers the case where no container has been chosen yet.
			if (currentListContainer == null)
			{
				yield break;
			}

			// 1 is the top of a vertical ScrollRect.
			currentListContainer.verticalNormalizedPosition = 1f;
		}

		public void OnClickItemButton(string category, string itemId)
		{
			HInternal.Windows.SendOnVanityItemButtonClickEvent(category, itemId);
			// Re-reads the saved selection after the click event is sent, so the buttons reflect
			// it.
			RefreshSelectStates();
		}

		private void OnEconomyConfigUpdate(AbstractConfig config)
		{
			// Unsubscribes first because BuildItemsList subscribes again through PrepareItems.
			gameEconomy.OnRemoteConfigUpdate -= OnEconomyConfigUpdate;

			BuildItemsList();
		}

		private void RefreshSelectStates()
		{
			if (gameSave == null)
			{
				return;
			}
			
			var selectId = gameSave.GetSelectedVanityItems();
			foreach (var itemButton in itemButtons)
			{
				itemButton.UpdateSelectState(selectId);
			}
		}
		
		protected override void OnCloseButtonClicked()
		{
			LogCloseCustomizationEvent();
		}

		private void OnDestroy()
		{
			if (gameEconomy != null && !GameController.IsQuitting)
			{
				gameEconomy.OnRemoteConfigUpdate -= OnEconomyConfigUpdate;
			}
		}
		
		private void LogCloseCustomizationEvent()
		{
			// The context value is pause if a pause window exists, else game end if a result
			// window exists, else menu.
			var value = AnalyticsConst.VALUE_MENU;
			if (HInternal.Windows.GetWindow<WindowPause>() != null)
			{
				value = AnalyticsConst.VALUE_PAUSE;
			}
			else if(HInternal.Windows.GetWindow<WindowResult>())
			{
				value = AnalyticsConst.VALUE_GAME_END;
			}
			
			HCommon.Analytics.LogCustomEvent(new CustomEventData("presets_closed", AnalyticsConst.VALUE_MENU,
				AnalyticsConst.VALUE_BUTTON, value, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
		}
		
		/// <summary>
		/// Uses the same context choice as the close event, logged as "presets_clicked".
		/// </summary>
		private static void LogOpenCustomizationEvent()
		{
			var value = AnalyticsConst.VALUE_MENU;
			if (HInternal.Windows.GetWindow<WindowPause>())
			{
				value = AnalyticsConst.VALUE_PAUSE;
			}
			else if(HInternal.Windows.GetWindow<WindowResult>())
			{
				value = AnalyticsConst.VALUE_GAME_END;
			}
			
			HCommon.Analytics.LogCustomEvent(new CustomEventData("presets_clicked", AnalyticsConst.VALUE_MENU,
				AnalyticsConst.VALUE_BUTTON, value, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
		}
	}
}
