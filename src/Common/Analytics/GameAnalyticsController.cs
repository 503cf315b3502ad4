/*
 * Defines the event record passed through the analytics pipeline, plus a score-milestone reporter.
 * CustomEventData bundles a name, three sub-values, a parameter dictionary and target flags. Its
 * constructors chain, so each first sets empty st2 and st3, a fresh dictionary and the HBI,
 * Firebase and AppsFlyer targets, then overrides what it was given. ProgressionEvents loads a
 * ProgressionThresholds asset from Resources and, when a score rises, logs an hscore event for
 * each threshold crossed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using H.Common.Analytics;
using H.Framework.PlayerSave;
using UnityEngine.Analytics;

namespace H.Common.Analytics
{
    [Serializable]
    public struct CustomEventData
    {
        [SerializeField]
        private string eventName;
        [SerializeField]
        private string st1;
        [SerializeField]
        private string st2;
        [SerializeField]
        private string st3;

        [SerializeField]
        private Dictionary<string, object> additionalParameters;

        [SerializeField]
        AnalyticsTarget targetAnalytics;

        public CustomEventData(string name, string st1, AnalyticsTarget target = AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer)
        {
            eventName = name;
            this.st1 = st1;
            st2 = string.Empty;
            st3 = string.Empty;
            additionalParameters = new Dictionary<string, object>();
            targetAnalytics = target;
        }

        /// <summary>
        /// The caller's dictionary replaces the fresh one and is not copied. A null passed here
        /// leaves AdditionalParameters null until LogCustomEvent fills it.
        /// </summary>
        public CustomEventData(string name, string st1, Dictionary<string, object> parameters, AnalyticsTarget target = AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer) : this(name, st1, target)
        {
            additionalParameters = parameters;
        }

        public CustomEventData(string name, string st1, string st2, AnalyticsTarget target = AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer) : this(name, st1, target)
        {
            this.st2 = st2;
        }

        public CustomEventData(string name, string st1, string st2, Dictionary<string, object> parameters, AnalyticsTarget target = AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer) : this(name, st1, parameters, target)
        {
            this.st2 = st2;
        }

        public CustomEventData(string name, string st1, string st2, string st3, AnalyticsTarget target = AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer) : this(name, st1, st2, target)
        {
            this.st3 = st3;
        }

        public CustomEventData(string name, string st1, string st2, string st3, Dictionary<string, object> parameters, AnalyticsTarget target = AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer) : this(name, st1, st2, parameters, target)
        {
            this.st3 = st3;
        }

        #region Properties

        public AnalyticsTarget TargetAnalytics
        {
            get { return targetAnalytics; }
            private set { targetAnalytics = value; }
        }

        public string EventName
        {
            get { return eventName; }
            private set { eventName = value; }
        }

        public string St1
        {
            get { return st1; }
            private set { st1 = value; }
        }

        public string St2
        {
            get { return st2; }
            private set { st2 = value; }
        }

        public string St3
        {
            get { return st3; }
            private set { st3 = value; }
        }

        public Dictionary<string, object> AdditionalParameters
        {
            get { return additionalParameters; }
            // The setter is internal, so only code in this assembly can replace the dictionary.
            internal set { additionalParameters = value; }
        }

        #endregion

        /// <summary>
        /// Lists only the parameters, one "key - value" pair per line. It throws
        /// NullReferenceException when AdditionalParameters is null, as in
        /// default(CustomEventData).
        /// </summary>
        public override string ToString()
        {
            var result = "Parameters: \n";
            foreach (var keyValuePair in AdditionalParameters)
                result += $"{keyValuePair.Key} - {keyValuePair.Value}\n";
            return result;
        }
    }

    public static class ProgressionEvents
    {
        private static ProgressionThresholds progressionThresholds;

        /// <summary>
        /// Loads the asset lazily and caches it. If the asset is missing the cache stays null, so
        /// each access tries Resources.Load again.
        /// </summary>
        private static ProgressionThresholds ProgressionThresholds {
            get {
                if (progressionThresholds == null)
                {
                    progressionThresholds = Resources.Load<ProgressionThresholds>("ProgressionThresholds");
                }
                return progressionThresholds;
                }
        }

        private static List<int> Thresholds 
        {
            get
            {
                if (ProgressionThresholds == null) {
                        Debug.LogError("Create Dorrania/Analytics/ProgressionThresholds asset and place it in Resources folder");
                        // A missing asset logs an error and yields an empty list, so no milestone
                        // events are sent.
                        return new List<int>();
                        }
                return ProgressionThresholds.thresholds;
            }
        }

        /// <summary>
        /// Sends events only when the score rises, for each threshold t with oldScore &lt; t &lt;=
        /// newScore, in list order. With the default list, a rise from 40 to 110 sends hscore_50,
        /// hscore_75 and hscore_100, and a threshold equal to oldScore is not sent.
        /// </summary>
        public static void TrySendEvents(long oldScore, long newScore)
        {
            if (newScore > oldScore){
                IEnumerable<int> thresholds = Thresholds.Where(x => IsInRange(oldScore, newScore, x));
                foreach (int threshold in thresholds)
                {
                    AnalyticsEvent(threshold);
                }
            }
        }

        /// <summary>
        /// The long scores are converted to float, which holds integers exactly only up to
        /// 16,777,216.
        /// </summary>
        private static bool IsInRange(float min, float max, float value)
        {
            return min < value && value <= max;
        }

        private static void AnalyticsEvent(int threshold)
        {
            var eventName = AnalyticsEventConst.Progression(threshold);
            var eventData = new CustomEventData(eventName, AnalyticsConst.VALUE_GAMEPLAY, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer);
            HCommon.Analytics.LogCustomEvent(eventData);
        }
    }

    [CreateAssetMenu(fileName = "ProgressionThresholds", menuName = "Dorrania/Analytics/ProgressionThresholds", order = 1)]
    public class ProgressionThresholds : ScriptableObject
    {
        /// <summary>
        /// These are defaults for a newly created asset; ProgressionEvents reads whatever list is
        /// saved in the asset in Resources.
        /// </summary>
        public List<int> thresholds = new List<int>{ 10, 25, 50, 75, 100, 150, 200, 250, 500, 1000 };
    }
}
