using System;
using H.Common.Ads;
using H.Framework;
using UnityEngine;
using UnityEngine.Events;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Ads object to call ad related functions accordingly.
        /// </summary>
        public static class Ads
        {
            /// <summary>
            /// Returns whether an ad of type is ready to be displayed.
            /// </summary>
            /// <param name="type">
            /// Ad type which will be checked.
            /// </param>
            /// <returns>
            /// True if ad of type is ready to display, False otherwise.
            /// </returns>
            public static bool IsAdReady(AdType type)
            {
                // Readiness is decided by HFramework.Ads; this wrapper adds no check or caching of
                // its own.
                return HFramework.Ads.IsAdReady(type);
            }

            /// <summary>
            /// Shows reward ad video and returns result via resultCallback.
            /// Call back result is tracked and custom result could be tracked via 2nd parameter you send.
            /// Must call IsAdReady before showing as non ready ads will result in failure.
            /// </summary>
            /// <param name="resultCallback">
            /// Callback used to track result of ad.
            /// String attribs is attached for analytical purposes (automatically tracked). 2nd one is event tracked.
            /// </param>
            public static void ShowContinueVideo(UnityAction<AdsResult, string> resultCallback)
            {
                // No readiness check is made here, so callers must call IsAdReady first; the
                // callback is handed on unchanged, so result and attribs reach it as
                // HFramework.Ads reports them.
                HFramework.Ads.ShowContinueVideo(resultCallback);
            }
        }
    }
}
