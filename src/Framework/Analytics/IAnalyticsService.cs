/*
 * Analytics back end contract, initialized from config, that logs custom events and purchases.
 */
using System.Collections.Generic;
using H.Common.Analytics;
using H.Framework.Config;

namespace H.Framework.Analytics
{
    public interface IAnalyticsService
    {
        void Initialize(AnalyticsConfig config);
        void LogCustomEvent(CustomEventData eventData);
        /// <summary>
        /// The purchase amount is passed as a long count of cents, separate from the event fields.
        /// </summary>
        void LogMonetizeEvent(Dictionary<string, object> eventData, long cents);
    }
}
