using System;
using H.Common;
using H.Common.Ads;
using UnityEngine;

namespace H.Framework.Interstitial
{
    /// <summary>
    /// Decides when the restart interstitial and the currency ad may show, and pays the currency
    /// ad out into the wallet. The config is read when needed, so a remote fetch applies at once.
    /// </summary>
    public class InterstitialService : MonoBehaviour
    {
        private float lastInterstitialTime;

        private static InterstitialConfig Config
        {
            get { return HFramework.Config.GetConfig<InterstitialConfig>(); }
        }

        public void Init()
        {
            lastInterstitialTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// The delay counts from the end of the last interstitial; one that isn't ready shows
        /// nothing and leaves the next restart free to try again.
        /// </summary>
        public void TryShowRestartInterstitial()
        {
            if (Time.realtimeSinceStartup - lastInterstitialTime < Config.RestartInterstitialDelay)
            {
                return;
            }

            HFramework.Ads.ShowRestartInterstitialVideo((result, provider) => lastInterstitialTime = Time.realtimeSinceStartup);
        }

        public bool CanShowCurrencyAd()
        {
            return Config.CurrencyAdAmount > 0;
        }

        /// <summary>
        /// Only a video watched to the end pays; the callback gets the balance before the payment
        /// and the amount paid, which the currency animation counts up from.
        /// </summary>
        public void TryShowCurrencyAd(Action<long, int> onCurrencyAdEnd)
        {
            HFramework.Ads.ShowCurrencyAd((result, provider) =>
            {
                if (result != AdsResult.Finished)
                {
                    return;
                }

                int amount = Config.CurrencyAdAmount;
                long balance = HCommon.Shop.GetSoftCurrency();
                HCommon.Shop.TryAddSoftCurrency(amount);
                onCurrencyAdEnd(balance, amount);
            });
        }
    }
}
