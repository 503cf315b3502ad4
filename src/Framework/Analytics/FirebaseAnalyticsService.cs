using System.Collections.Generic;
using System.Linq;
using H.Common.Analytics;
using H.Framework.Config;
using UnityEngine;

namespace H.Framework.Analytics
{
    /// <summary>
    /// Firebase Analytics: an event name with its parameters; it needs no settings of ours.
    /// </summary>
    public class FirebaseAnalyticsService : IAnalyticsService
    {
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

        private static void LogEvent(string eventName, Dictionary<string, object> parameters)
        {
            Debug.Log("Firebase Analytics: " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
        }
    }
}
