/*
 * Ad service contract: checks whether an ad type is ready, shows it, and reports a result with a
 * string.
 */
using H.Common.Ads;
using UnityEngine.Events;

namespace H.Framework.Ads
{
    public interface IAdsService
    {
        UnityAction<AdsResult, string> OnAdFinish { get; set; }

        string AdsProvider { get; }
        bool IsPlayingAd { get; }

        bool IsAdReady(AdType type);
        void ShowAd(AdType type);
    }
}
