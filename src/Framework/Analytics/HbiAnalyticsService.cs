using System.Collections.Generic;
using System.Linq;
using H.Common.Analytics;
using H.Framework.Config;
using H.Internal;
using UnityEngine;

namespace H.Framework.Analytics
{
    /// <summary>
    /// HBI, the in-house BI: each event carries the sku and the player's BI id, so that the BI
    /// can split it by game and by player.
    /// </summary>
    public class HbiAnalyticsService : IAnalyticsService
    {
        private string sku;

        public void Initialize(AnalyticsConfig config)
        {
            sku = config.HbiConfig.Sku;
        }

        public void LogCustomEvent(CustomEventData eventData)
        {
            Send(eventData.EventName, eventData.AdditionalParameters);
        }

        public void LogMonetizeEvent(Dictionary<string, object> eventData, long cents)
        {
            Send(AnalyticsConst.VALUE_MONETIZATION + " " + cents + " cents", eventData);
        }

        private void Send(string eventName, Dictionary<string, object> parameters)
        {
            Debug.Log("HBI: " + eventName + " (sku: " + sku + ", player: " + DeviceDataHelper.AppDeviceID + ") {"
                      + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
        }
    }
}
