using System.Security.AccessControl;
using H.Common.Analytics;
using H.Framework;
using UnityEngine;
using UnityEngine.Events;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Analytis object to call analytics related functions.
        /// </summary>
        public static class Analytics
        {
            /// <summary>
            /// Function which will be called with your CustomEventData.
            /// </summary>
            public static UnityAction<CustomEventData> OnLogCustomEvent;

            /// <summary>
            /// Create events per convention, automatically finds necessary custom dimensions with set custom parameters.
            /// 
            /// /// For Unity Analytics & GameAnalytivs:
            /// 
            /// 1. To set any value, use this format: "formatname.value1.[value2.[...]]"
            /// Possible format names: [funnel, event, custom, daily, monthly, per, weekly]
            /// 2. Use keywords: [#user_country], [#user_instance_id] for building format and event name.
            /// e.g. #user_country highscore {score}
            /// 3. Game Analytics supports only 5 events. First 5 of event format will be added as per format convention.
            /// 
            /// For FB & Firebase:
            /// 
            /// Use only one event name, custom parameters are name St1, St2, St3.
            /// Other custom parameters work only on Firebase.
            /// </summary>
            /// <param name="customEventData"></param>
            public static void LogCustomEvent(CustomEventData customEventData)
            {
                //Add St1, St2, St3 parameters only if not null nor empty
                AddParameterIfNotNull(customEventData, AnalyticsConst.PARAM_FIRST, customEventData.St1);
                // Each parameter is added under its own constant name, so a null or empty St value
                // leaves no key at all rather than an empty one.
                AddParameterIfNotNull(customEventData, AnalyticsConst.PARAM_SECOND, customEventData.St2);
                AddParameterIfNotNull(customEventData, AnalyticsConst.PARAM_THIRD, customEventData.St3);

                // The event is only forwarded to listeners; with no subscriber it is dropped,
                // though the St parameters have already been added to the data.
                if (OnLogCustomEvent != null)
                    OnLogCustomEvent(customEventData);
            }

            /// <summary>
            /// Adding uses Dictionary-style Add, so calling LogCustomEvent twice with the same
            /// CustomEventData would try to add the same key again; pass fresh data each time.
            /// </summary>
            private static void AddParameterIfNotNull(CustomEventData customEventData, string name, string value)
            {
                if (!string.IsNullOrEmpty(value))
                    customEventData.AdditionalParameters.Add(name, value);
            }
        }
    }
}
