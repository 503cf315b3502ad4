using System.Collections.Generic;
using H.Common;
using H.Common.Ads;
using H.Common.Analytics;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Ads
{
    /// <summary>
    /// Shows each placement through the first ad service that has it ready, one ad at a time, and
    /// tracks the start and the result of every ad shown.
    /// </summary>
    public class AdsModule : MonoBehaviour
    {
        private readonly List<IAdsService> services = new List<IAdsService>();

        /// <summary>
        /// The services start loading here, so ads get ready while the player plays.
        /// </summary>
        private void Awake()
        {
            services.Add(new AdMobRewardedService());
            services.Add(new AdMobInterstitialService());
        }

        public bool IsPlayingAds
        {
            get { return services.Exists(service => service.IsPlayingAd); }
        }

        public bool IsAdReady(AdType type)
        {
            return services.Exists(service => service.IsAdReady(type));
        }

        public bool ShowContinueVideo(UnityAction<AdsResult, string> resultCallback)
        {
            return Show(AdType.Rewarded, AnalyticsConst.VALUE_CONTINUE, resultCallback);
        }

        public bool ShowRestartInterstitialVideo(UnityAction<AdsResult, string> resultCallback)
        {
            return Show(AdType.Restart, AnalyticsConst.VALUE_RESTART, resultCallback);
        }

        public bool ShowDeathInterstitialVideo(UnityAction<AdsResult, string> resultCallback)
        {
            return Show(AdType.Death, AnalyticsConst.VALUE_DEATH, resultCallback);
        }

        public bool ShowCurrencyAd(UnityAction<AdsResult, string> resultCallback)
        {
            return Show(AdType.Currency, AnalyticsConst.VALUE_REWARDED, resultCallback);
        }

        /// <summary>
        /// False when another ad is playing or no service has this placement ready; then the
        /// callback never fires.
        /// </summary>
        private bool Show(AdType type, string placement, UnityAction<AdsResult, string> resultCallback)
        {
            IAdsService service = services.Find(s => s.IsAdReady(type));
            if (IsPlayingAds || service == null)
            {
                return false;
            }

            service.OnAdFinish = (result, provider) =>
            {
                Track(AnalyticsEventConst.VIDEO_ENDED, placement, result.ToString().ToLower());
                resultCallback(result, provider);
            };
            Track(AnalyticsEventConst.VIDEO_STARTED, placement, service.AdsProvider);
            service.ShowAd(type);
            return true;
        }

        private static void Track(string eventName, string placement, string value)
        {
            HCommon.Analytics.LogCustomEvent(new CustomEventData(eventName, AnalyticsConst.VALUE_MONETIZATION, placement, value));
        }
    }
}
