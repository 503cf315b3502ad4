using System;
using GoogleMobileAds.Api;
using H.Common.Ads;
using UnityEngine.Events;

namespace H.Framework.Ads
{
    /// <summary>
    /// The death and restart placements, over AdMob interstitials. An interstitial shows only
    /// once, so a new one is made and loaded when the last one closes.
    /// </summary>
    public class AdMobInterstitialService : IAdsService
    {
        // Google's test unit: no config of the game names an ad unit of its own.
        private const string AD_UNIT_ID = "ca-app-pub-3940256099942544/1033173712";

        private InterstitialAd interstitial;

        public AdMobInterstitialService()
        {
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
            return (type == AdType.Death || type == AdType.Restart) && interstitial.IsLoaded();
        }

        public void ShowAd(AdType type)
        {
            IsPlayingAd = true;
            interstitial.Show();
        }

        private void OnAdClosed(object sender, EventArgs args)
        {
            IsPlayingAd = false;
            interstitial.Destroy();
            Load();
            if (OnAdFinish != null)
            {
                OnAdFinish(AdsResult.Finished, AdsProvider);
            }
        }

        private void Load()
        {
            interstitial = new InterstitialAd(AD_UNIT_ID);
            interstitial.OnAdClosed += OnAdClosed;
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }
    }
}
