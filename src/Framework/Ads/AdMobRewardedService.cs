using System;
using GoogleMobileAds.Api;
using H.Common.Ads;
using UnityEngine.Events;

namespace H.Framework.Ads
{
    /// <summary>
    /// The continue and currency placements, over AdMob's one rewarded video. The video is loaded
    /// again as soon as it closes, so the next offer finds it ready.
    /// </summary>
    public class AdMobRewardedService : IAdsService
    {
        // Google's test unit: no config of the game names an ad unit of its own.
        private const string AD_UNIT_ID = "ca-app-pub-3940256099942544/5224354917";

        private bool rewarded;

        public AdMobRewardedService()
        {
            RewardBasedVideoAd.Instance.OnAdRewarded += (sender, reward) => rewarded = true;
            RewardBasedVideoAd.Instance.OnAdClosed += OnAdClosed;
            Load();
        }

        public UnityAction<AdsResult, string> OnAdFinish { get; set; }

        public string AdsProvider
        {
            get { return "admob"; }
        }

        public bool IsPlayingAd { get; private set; }

        public bool IsAdReady(AdType type)
        {
            return (type == AdType.Rewarded || type == AdType.Currency) && RewardBasedVideoAd.Instance.IsLoaded();
        }

        public void ShowAd(AdType type)
        {
            rewarded = false;
            IsPlayingAd = true;
            RewardBasedVideoAd.Instance.Show();
        }

        /// <summary>
        /// A video closed before its reward counts as skipped.
        /// </summary>
        private void OnAdClosed(object sender, EventArgs args)
        {
            IsPlayingAd = false;
            Load();
            if (OnAdFinish != null)
            {
                OnAdFinish(rewarded ? AdsResult.Finished : AdsResult.Skipped, AdsProvider);
            }
        }

        private static void Load()
        {
            RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), AD_UNIT_ID);
        }
    }
}
