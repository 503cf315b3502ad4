using System.Collections.Generic;
using H.Common.Analytics;
using H.Framework.Config;
using H.Internal;

namespace H.Framework.Analytics
{
    /// <summary>
    /// One service per analytics target; an event goes only to the targets its flags name, so a
    /// caller can keep an event away from the paid attribution services.
    /// </summary>
    public class AnalyticsModule
    {
        private readonly Dictionary<AnalyticsTarget, IAnalyticsService> services = new Dictionary<AnalyticsTarget, IAnalyticsService>
        {
            { AnalyticsTarget.Tenjin, new TenjinAnalyticsService() },
            { AnalyticsTarget.HBI, new HbiAnalyticsService() },
            { AnalyticsTarget.Firebase, new LogAnalyticsService("Firebase Analytics") },
            { AnalyticsTarget.AppsFlyer, new LogAnalyticsService("AppsFlyer") },
        };

        public void Init(AnalyticsConfig config)
        {
            foreach (IAnalyticsService service in services.Values)
            {
                service.Initialize(config);
            }
        }

        public void LogCustomEvent(CustomEventData eventData)
        {
            foreach (KeyValuePair<AnalyticsTarget, IAnalyticsService> entry in services)
            {
                if ((eventData.TargetAnalytics & entry.Key) != 0)
                {
                    entry.Value.LogCustomEvent(eventData);
                }
            }
        }

        /// <summary>
        /// A payment has no target flags: every service counts it.
        /// </summary>
        public void LogMonetizeEvent(Dictionary<string, object> eventData, long cents)
        {
            foreach (IAnalyticsService service in services.Values)
            {
                service.LogMonetizeEvent(eventData, cents);
            }
        }

        /// <summary>
        /// The device and app pair, which stays the same across sign-ins, unlike the user id.
        /// </summary>
        public string GetDorraniaPlayerID()
        {
            return DeviceDataHelper.AppDeviceID;
        }
    }
}
