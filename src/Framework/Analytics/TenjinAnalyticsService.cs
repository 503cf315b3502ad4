using System.Collections.Generic;
using H.Common.Analytics;
using H.Framework.Config;

namespace H.Framework.Analytics
{
    /// <summary>
    /// Sends events to Tenjin through the instance that TenjinInitializer connects, which the
    /// Tenjin facade keeps per API key. Tenjin takes an event name and at most one value.
    /// </summary>
    public class TenjinAnalyticsService : IAnalyticsService
    {
        private string apiKey;

        public void Initialize(AnalyticsConfig config)
        {
            apiKey = config.TenjinApiKey;
        }

        public void LogCustomEvent(CustomEventData eventData)
        {
            Tenjin.getInstance(apiKey).SendEvent(eventData.EventName);
        }

        public void LogMonetizeEvent(Dictionary<string, object> eventData, long cents)
        {
            Tenjin.getInstance(apiKey).SendEvent(AnalyticsConst.VALUE_MONETIZATION, cents.ToString());
        }
    }
}
