/*
 * Shows the cross-promo button once the promoted image is available and, when the button is
 * tapped, logs an analytics event and opens the promoted game's URL. Start either uses an image
 * that has already been fetched or waits for the image-fetched callback. The URL is read again at
 * that point, so it matches the game whose image is displayed. The background colour is chosen
 * from the red-button flag.
 */
using System.Collections.Generic;
using H.Common;
using H.Common.Analytics;
using H.Common.Utils;
using H.Framework;
using H.Framework.CrossPromo;
using H.Framework.Utils;
using H.Internal.Windows.Animations;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Internal.CrossPromo
{
	public class CrossPromoController : MonoBehaviour
	{
		[SerializeField]
		private FadeInOutCanvasGroup crossPromoCanvasGroup;

		[SerializeField]
		private Image crossPromoImage;

		[SerializeField]
		private Image crossPromoBackground;

		[Header("CrossPromo background")]
		[SerializeField]
		private Color redBackgroundColor = Color.red;

		[SerializeField]
		private Color blackBackgroundColor = Color.black;

		private string promoUrl;

		private void Start()
		{
			// When cross promo is disabled, nothing is shown and no handler is added. OnDestroy's
			// removal then has nothing to remove.
			if (!HFramework.CrossPromo.IsCrossPromoEnabled())
			{
				return;
			}
			SetupBackground(HFramework.CrossPromo.IsRedButton());
			if (HFramework.CrossPromo.IsCrossPromoConfigured())
			{
				promoUrl = HFramework.CrossPromo.GetPromotedGameUrl();
				if (HFramework.CrossPromo.IsPromotedImageFetched())
				{
					crossPromoImage.sprite = HFramework.CrossPromo.GetPromotedImage();
					crossPromoCanvasGroup.ShowGroup(HFramework.CrossPromo.IsSlideInEnabled(), HFramework.CrossPromo.IsIdleShakeEnabled());
				}
				else
				{
					// The game is known but its icon is still loading, so the group is shown when
					// the icon arrives.
					HFramework.CrossPromo.OnPromotedImageFetched += OnPromotedImageFetched;
				}
			}
			else
			{
				// No game has been chosen yet. Choosing one and fetching its icon both end in this
				// callback.
				HFramework.CrossPromo.OnPromotedImageFetched += OnPromotedImageFetched;
			}
		}

		private void SetupBackground(bool isRedButton)
		{
			crossPromoBackground.color = (isRedButton ? redBackgroundColor : blackBackgroundColor);
		}

		private void OnPromotedImageFetched(Sprite promoSprite)
		{
			// Refreshed here because the promoted game may have been picked or replaced after
			// Start read the URL.
			promoUrl = HFramework.CrossPromo.GetPromotedGameUrl();
			crossPromoImage.sprite = promoSprite;
			crossPromoCanvasGroup.ShowGroup(HFramework.CrossPromo.IsSlideInEnabled(), HFramework.CrossPromo.IsIdleShakeEnabled());
		}

		[UsedImplicitly]
		public void PromoButtonClick()
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add(AnalyticsConst.PARAM_PROMO_GAME, HFramework.CrossPromo.GetPromotedGameName());
			parameters.Add(AnalyticsConst.PARAM_CROSS_PROMO_COLOR, HFramework.CrossPromo.IsRedButton());
			// The targets are combined flags, so one call sends the event to all three analytics
			// services.
			HCommon.Analytics.LogCustomEvent(new CustomEventData("cross_promo_click", AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_BUTTON, AnalyticsConst.VALUE_CROSS_PROMO, parameters, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
			Application.OpenURL(promoUrl);
		}

		private void OnDestroy()
		{
			if (!GameController.IsQuitting)
			{
				HFramework.CrossPromo.OnPromotedImageFetched -= OnPromotedImageFetched;
			}
		}
	}
}
