using System.Collections.Generic;
using System.Linq;
using H.Common.Analytics;
using H.Framework.Config;
using UnityEngine;

namespace H.Framework.Analytics
{
    /// <summary>
    /// A service that takes an event name with its parameters and needs no settings of ours, as
    /// Firebase Analytics and AppsFlyer do; the event goes to the log under the service's name.
    /// </summary>
    public class LogAnalyticsService : IAnalyticsService
    {
        private readonly string serviceName;

        public LogAnalyticsService(string serviceName)
        {
            this.serviceName = serviceName;
        }

        public void Initialize(AnalyticsConfig config)
        {
        }

        public void LogCustomEvent(CustomEventData eventData)
        {
            LogEvent(eventData.EventName, eventData.AdditionalParameters);
        }

        public void LogMonetizeEvent(Dictionary<string, object> eventData, long cents)
        {
            LogEvent(AnalyticsConst.VALUE_MONETIZATION + " " + cents + " cents", eventData);
        }

        private void LogEvent(string eventName, Dictionary<string, object> parameters)
        {
            Debug.Log(serviceName + ": " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
        }
    }
}
