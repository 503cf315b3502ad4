// Stands in for the Google Mobile Ads Unity plugin 3.x's InterstitialAd, RewardBasedVideoAd and
// Reward (AdMob): no network; an ad is loaded a short simulated time after LoadAd and plays to
// its end a short simulated time after Show, a rewarded one then rewards. It logs what it does.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// One interstitial: loaded once, shown once; the game makes a new one for the next.
    /// </summary>
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;
        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            AdTimer.After(AdTimer.LoadSeconds, () =>
            {
                this.loaded = !this.destroyed;
                Debug.Log("Google Mobile Ads: interstitial " + this.adUnitId + " loaded");
            });
        }

        public bool IsLoaded()
        {
            return this.loaded;
        }

        public void Show()
        {
            if (!this.loaded)
            {
                Debug.LogWarning("Google Mobile Ads: interstitial " + this.adUnitId + " is not loaded");
                return;
            }
            this.loaded = false;
            Debug.Log("Google Mobile Ads: interstitial " + this.adUnitId + " shown");
            AdTimer.After(AdTimer.PlaySeconds, () =>
            {
                Debug.Log("Google Mobile Ads: interstitial " + this.adUnitId + " closed");
                if (this.OnAdClosed != null)
                {
                    this.OnAdClosed(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            this.destroyed = true;
            this.loaded = false;
        }
    }

    /// <summary>
    /// The one rewarded video of the app: load, show, reward, close, load again.
    /// </summary>
    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;
        private string adUnitId;
        private bool loaded;

        static RewardBasedVideoAd()
        {
            Engine.Resetting += () => instance = null;
        }

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public event EventHandler<Reward> OnAdRewarded;

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            AdTimer.After(AdTimer.LoadSeconds, () =>
            {
                this.loaded = true;
                Debug.Log("Google Mobile Ads: rewarded video " + adUnitId + " loaded");
            });
        }

        public bool IsLoaded()
        {
            return this.loaded;
        }

        public void Show()
        {
            if (!this.loaded)
            {
                Debug.LogWarning("Google Mobile Ads: rewarded video is not loaded");
                return;
            }
            this.loaded = false;
            Debug.Log("Google Mobile Ads: rewarded video " + this.adUnitId + " shown");
            AdTimer.After(AdTimer.PlaySeconds, () =>
            {
                Debug.Log("Google Mobile Ads: rewarded video " + this.adUnitId + " rewarded and closed");
                if (this.OnAdRewarded != null)
                {
                    this.OnAdRewarded(this, new Reward());
                }
                if (this.OnAdClosed != null)
                {
                    this.OnAdClosed(this, EventArgs.Empty);
                }
            });
        }
    }

    /// <summary>
    /// Runs an action on the frame loop once that many unscaled seconds have passed; an engine
    /// reset drops it.
    /// </summary>
    internal static class AdTimer
    {
        internal const float LoadSeconds = 1f;
        internal const float PlaySeconds = 2f;

        internal static void After(float seconds, Action action)
        {
            float due = Time.unscaledTime + seconds;
            Action tick = null;
            tick = () =>
            {
                if (Time.unscaledTime >= due)
                {
                    action();
                }
                else
                {
                    Engine.Post(tick);
                }
            };
            Engine.Post(tick);
        }
    }
}
