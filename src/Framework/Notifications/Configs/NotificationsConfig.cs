/*
 * Holds the inspector-set switches and texts for five push notifications plus a daily silence
 * window, and moves a notification's delay out of that window. NotificationsEnabled is true when
 * any one of the five is enabled. AdjustDelayBySilenceTime projects the fire time onto a 24-hour
 * clock and asks TimeInterval.IsBetween whether it falls in the window. If it does,
 * GetSecondsToSilenceEnd is added to the delay. TimeInterval parses its strings on every read and
 * yields null for unparseable or negative values, which turns the shift off.
 */
using System;
using H.Common.Utils;
using H.Framework.Config;
using UnityEngine;

namespace H.Framework.Notifications.Configs
{
    [CreateAssetMenu(fileName = "NotificationsConfig.asset", menuName = "Dorrania/Config/NotificationsConfig")]
    public class NotificationsConfig : AbstractConfig
    {
        [SerializeField]
        private CustomTimeNotificationData claimItemNotification;

        [SerializeField]
        private CustomTimeNotificationData claimCashNotification;

        [SerializeField]
        private NotificationData unclaimedItemBonusNotification;

        [SerializeField]
        private NotificationData unclaimedCashBonusNotification;

        [SerializeField]
        private NotificationData reactivationPushNotification;
        
        [Header("Time formats as \"00:00:00\"")]
        [SerializeField]
        private TimeInterval silenceHours;

        public bool NotificationsEnabled
        {
            get
            {
                return claimItemNotification.enabled
                       || claimCashNotification.enabled
                       || unclaimedItemBonusNotification.enabled
                       || unclaimedCashBonusNotification.enabled
                       || reactivationPushNotification.enabled;
            }
        }

        public CustomTimeNotificationData ClaimItemNotification
        {
            get { return claimItemNotification; }
        }

        public NotificationData UnclaimedCashBonusNotification
        {
            get { return unclaimedCashBonusNotification; }
        }

        public NotificationData UnclaimedItemBonusNotification
        {
            get { return unclaimedItemBonusNotification; }
        }

        public CustomTimeNotificationData ClaimCashNotification
        {
            get { return claimCashNotification; }
        }

        public NotificationData ReactivationPushNotification
        {
            get { return reactivationPushNotification; }
        }

        /// <summary>
        /// Uses the device's local clock at the moment of the call.
        /// </summary>
        public int AdjustDelayBySilenceTime(int triggeredInSeconds)
        {
            return AdjustDelayBySilenceTime(silenceHours, DateTime.Now.TimeOfDay, triggeredInSeconds);
        }

        public static int AdjustDelayBySilenceTime(TimeInterval silenceHours, TimeSpan currentTime, int triggeredInSeconds)
        {
            // Fire time of day is now plus the delay, wrapped modulo one day. Example: 23:00 plus
            // 7200 s is 25:00, which wraps to 01:00.
            TimeSpan notificationTime = TimeSpan.FromTicks(currentTime.Add(TimeSpan.FromSeconds(triggeredInSeconds)).Ticks % TimeSpan.TicksPerDay);

            // Example with window 22:00:00 to 08:00:00, now 21:00 and delay 7200 s: fire time
            // 23:00 lies in the window, GetSecondsToSilenceEnd gives 32400, so the result is 39600
            // s, firing at 08:00.
            if (silenceHours.IsBetween(notificationTime))
            {
                return triggeredInSeconds + GetSecondsToSilenceEnd(silenceHours, notificationTime);
            }

            return triggeredInSeconds;
        }

        public static int GetSecondsToSilenceEnd(TimeInterval silenceHours, TimeSpan currentTime)
        {
            // A window with either end unparseable adds no delay.
            if (silenceHours.StartTime == null || silenceHours.EndTime == null)
            {
                return 0;
            }

            TimeSpan endTime = silenceHours.EndTime.Value;

            if (endTime > currentTime)
            {
                return (int) (endTime.TotalSeconds - currentTime.TotalSeconds);
            }

            // The end has already passed today, so count to midnight and then on to the end. For
            // 23:00 with end 08:00: 86400 − 82800 + 28800 = 32400.
            return (int) (TimeSpan.FromHours(24).TotalSeconds - currentTime.TotalSeconds + endTime.TotalSeconds);
        }
    }

    [Serializable]
    public class NotificationData : CustomTimeNotificationData
    {
        /// <summary>
        /// Delay used when the notification module schedules from this data alone, as it does for
        /// the unclaimed and reactivation notifications.
        /// </summary>
        public int triggerInSeconds;
    }

    [Serializable]
    public class CustomTimeNotificationData
    {
        public bool enabled;
        public string title;
        public string text;
    }
    
    [Serializable]
    public class TimeInterval
    {
        public string startTime = "00:00:00";
        public string endTime = "24:00:00";

        public TimeSpan? StartTime
        {
            get { return ParseTime(startTime); }
        }

        public TimeSpan? EndTime
        {
            get { return ParseTime(endTime); }
        }

        /// <summary>
        /// Runs on every StartTime or EndTime read, so a bad string logs a warning each time.
        /// </summary>
        private static TimeSpan? ParseTime(string stringTime)
        {
            TimeSpan timeSpan;
            if (TimeSpan.TryParse(stringTime, out timeSpan) && timeSpan.Ticks >= 0)
            {
                return timeSpan;
            }

            Debug.LogWarningFormat("Cant parse {0} as TimeSpan", stringTime);
            return default(TimeSpan?);
        }

        public bool IsBetween(TimeSpan value)
        {
            if (StartTime == null || EndTime == null)
            {
                return false;
            }

            TimeSpan startTime = StartTime.Value;
            TimeSpan endTime = EndTime.Value;

            // A window that crosses midnight (end not after start) matches times after the start
            // or before the end. Both bounds are exclusive.
            if (endTime > startTime)
            {
                return value > startTime && value < endTime;
            }

            return value > startTime || value < endTime;
        }

        public override string ToString()
        {
            return string.Format("{0} -> {1}", startTime, endTime);
        }
    }
}
