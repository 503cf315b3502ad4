/*
 * Shows a cross-promotion button on a result screen, hidden until Show is called. CanShow reports
 * whether cross promo is enabled, configured and has a result promo available; Show itself does
 * none of these checks. Show takes the promo data, binds the button's sprites and click URL,
 * activates the object and logs a shown event. A click opens the URL and logs a click event
 * through the same analytics helper.
 */
using H.Common;
using H.Common.Analytics;
using H.Framework;
using H.Framework.CrossPromo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.CrossPromo
{
    public class ResultCrossPromoButton : MonoBehaviour
    {
        [SerializeField]
        Button promoButton = null;

        void Awake()
        {
            // Starts hidden so nothing appears until Show activates it.
            gameObject.SetActive(false);
        }

        public bool CanShow()
        {
            if (!HFramework.CrossPromo.IsCrossPromoEnabled())
                return false;

            if (!HFramework.CrossPromo.IsCrossPromoConfigured() || !HFramework.CrossPromo.IsResultPromoAvailable())
                return false;

            return true;
        }

        public void Show()
        {
            CrossPromoModule.ResultPromoData promoData = HFramework.CrossPromo.GetResultPromoData();

            // The delegate captures promoData, so the URL opened on click is the one read when
            // Show ran.
            promoButton.onClick.AddListener(delegate { OnButtonClick(promoData.url); });

            promoButton.image.sprite = promoData.buttonUpSprite;

            // SpriteState is a struct, so it is copied, edited and assigned back; editing the
            // property in place would not change the button.
            SpriteState spriteState = promoButton.spriteState;
            spriteState.pressedSprite = promoData.buttonDownSprite;
            spriteState.highlightedSprite = promoData.buttonUpSprite;
            spriteState.disabledSprite = promoData.buttonUpSprite;

            promoButton.spriteState = spriteState;

            gameObject.SetActive(true);

            AnalyticsLog("cross_promo_shown", AnalyticsConst.VALUE_CROSS_PROMO_RESULT);
        }

        private void OnButtonClick(string url)
        {
            Application.OpenURL(url);

            AnalyticsLog("cross_promo_click", AnalyticsConst.VALUE_CROSS_PROMO_RESULT);
        }

        /// <summary>
        /// Logs event to all provided analytics suites
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="paramValue"></param>
        private void AnalyticsLog(string eventName, string paramValue)
        {
            // Both events share the menu and button values, the promoted game name and the
            // red-button flag, sent to three analytics targets combined as flags.
            var data = new CustomEventData(eventName, AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_BUTTON, paramValue, new Dictionary<string, object>
            {
                {AnalyticsConst.PARAM_PROMO_GAME, HFramework.CrossPromo.GetPromotedGameName()},
                {AnalyticsConst.PARAM_CROSS_PROMO_COLOR, HFramework.CrossPromo.IsRedButton()}
            }, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer);

            HCommon.Analytics.LogCustomEvent(data);
        }
    }
}
