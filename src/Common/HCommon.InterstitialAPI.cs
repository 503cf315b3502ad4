using System;
using H.Framework;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Interstitial object to call interstitial ad related functions accordingly.
        /// </summary>
        public static class Interstital
        {
            /// <summary>
            /// Shows interstitial restart addVideo.
            /// </summary>
            public static void ShowRestartAdVideo()
            {
                // Delegates straight to HFramework.Interstitial with no check here.
                HFramework.Interstitial.ShowRestartAdVideo();
            }

            /// <summary>
            /// Returns whether currency adVideo can be shown right now.
            /// </summary>
            /// <returns></returns>
            public static bool CanShowCurrencyAd()
            {
                // Call before ShowCurrencyAd; nothing here blocks a show that is not allowed.
                return HFramework.Interstitial.CanShowCurrencyAd();
            }

            /// <summary>
            /// Shows interstitial currency ad.
            /// </summary>
            public static void ShowCurrencyAd(Action<long, int> onCurrencyAdEnd)
            {
                // The callback gets a long and an int from the framework when the ad ends.
                HFramework.Interstitial.ShowCurrencyAd(onCurrencyAdEnd);
            }
        }
    }
}
