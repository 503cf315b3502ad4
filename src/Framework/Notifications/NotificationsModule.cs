/*
 * Schedules local push notifications for the retention bonus through UTNotifications' Manager and
 * reports which one the player tapped. Start subscribes to config fetches. The first successful
 * fetch, or the first use, runs Init, but only if the config enables some notification. Init
 * cancels everything, clears the badge, schedules the bonus-ready notification for the current
 * countdown and reschedules it on each new countdown. When the app loses focus, the module
 * schedules the unclaimed-gift and reactivation reminders and sets the badge. Every delay is moved
 * out of the config's silence hours.
 */
using System;
using H.Common;
using H.Common.Analytics;
using H.Framework.Notifications.Configs;
using H.Framework.RetentionBonus;
using UnityEngine;
using UnityEngine.Events;
using UTNotifications;

namespace H.Framework.Notifications
{
    public class NotificationsModule : MonoBehaviour
    {
        private const string HeartIconProfile = "heart";
        private const string GiftIconProfile = "gift";
        
        /// <summary>
        /// The numeric values are the ids passed to the manager, and the names are what
        /// LastNotification reports after a tap.
        /// </summary>
        private enum NotificationId
        {
            ItemBonusReady = 1,
            CashBonusReady = 2,
            UnclaimedItem = 3,
            UnclaimedCash = 4,
            ReactivationPush = 5,
        }

        private NotificationsConfig Config
        {
            get { return HFramework.Config.GetConfig<NotificationsConfig>(); }
        }
        
        public string LastNotification
        {
            // Reading this can trigger Init, and it returns empty while notifications are disabled
            // in config.
            get { return IsEnabledAndInitialized() ? lastNotification : string.Empty; }
        }

        private event UnityAction<string> notificationClicked = delegate { };
        private string lastNotification;

        private bool isInitialized;
        private bool deviceSupportBadges = true;

        public event UnityAction<string> NotificationClicked
        {
            add { notificationClicked += value; }
            remove { notificationClicked -= value; }
        }

        /// <summary>
        /// Lazy setup gate: it returns false with no side effects when the config disables every
        /// notification. Otherwise it initializes once and returns true.
        /// </summary>
        private bool IsEnabledAndInitialized()
        {
            if (!Config.NotificationsEnabled)
            {
                return false;
            }

            if (!isInitialized)
            {
                Init();
            }

            return true;
        }

        private void Init()
        {
            // Badge support is decided before any badge is set or notification scheduled, since
            // both read deviceSupportBadges.
            deviceSupportBadges = BadgesSupportTester.TestDevice();
            Manager.Instance.OnNotificationClicked += OnNotificationClicked;
            Manager.Instance.Initialize(false, 0, false);
            Manager.Instance.CancelAllNotifications();

            SetBadge(0);
            // Schedules the bonus-ready notification for the countdown already running; the
            // subscription below covers later countdowns.
            OnNewCountdownStart();
            HFramework.RetentionBonus.OnNewCountdownStart += OnNewCountdownStart;
            isInitialized = true;
        }

        private void Start()
        {
            HFramework.Config.OnConfigFetched += OnConfigFetched;
            // Initializes the manager even when notifications are disabled; Init repeats this call
            // with the same arguments.
            Manager.Instance.Initialize(false, 0, false);
        }

        private void OnDestroy()
        {
            // Skipped while quitting, so the config module is not touched during shutdown.
            if (!GameController.IsQuitting)
            {
                HFramework.Config.OnConfigFetched -= OnConfigFetched;
            }
        }

        private void OnConfigFetched(bool featched)
        {
            if (featched)
            {
                IsEnabledAndInitialized();
            }
        }

        /// <summary>
        /// Only losing focus queues reminders and updates the badge; regaining focus does nothing.
        /// </summary>
        private void OnApplicationFocus(bool hasFocus)
        {
            if (!hasFocus)
            {
                HandleLeaveAppNotifications();
                HandleSetBadge();
            }
        }

        private void OnNotificationClicked(ReceivedNotification notification)
        {
            // An id outside the enum's values converts to its number as text.
            lastNotification = ((NotificationId) notification.id).ToString();
            notificationClicked.Invoke(lastNotification);
        }

        private void OnNewCountdownStart()
        {
            // No notification when the retention bonus is disabled or has no current gift.
            if (!IsNextGiftNotNull())
            {
                return;
            }

            // The seconds until the gift is ready become the notification delay, which is then
            // adjusted for silence hours.
            int time = HFramework.RetentionBonus.GetTimeLeftToGift();
            if (HFramework.RetentionBonus.IsCurrentItemCash())
            {
                ClaimCashNotification(time);
            }
            else
            {
                ClaimItemNotification(time);
            }
        }

        private void HandleLeaveAppNotifications()
        {
            if (!IsEnabledAndInitialized())
            {
                return;
            }

            // A reminder of an earlier leave goes, as its gift may have been claimed since.
            Manager.Instance.CancelNotification((int) NotificationId.UnclaimedItem);
            Manager.Instance.CancelNotification((int) NotificationId.UnclaimedCash);
            // Only a gift whose countdown has already reached zero gets an unclaimed reminder.
            if (IsRetentionGiftReady())
            {
                if (HFramework.RetentionBonus.IsCurrentItemCash())
                {
                    UnclaimedCashNotification();
                }
                else
                {
                    UnclaimedItemNotification();
                }
            }

            // Scheduled on every leave, whether or not a gift is ready.
            ReactivationPushNotification();
        }

        private static bool IsRetentionGiftReady()
        {
            return IsNextGiftNotNull() && HFramework.RetentionBonus.GetTimeLeftToGift() == 0;
        }

        private static bool IsNextGiftNotNull()
        {
            return HFramework.RetentionBonus.IsEnabled && HFramework.RetentionBonus.GetCurrentGift() != null;
        }

        private void ClaimItemNotification(int time)
        {
            ScheduleNotification(time, Config.ClaimItemNotification, NotificationId.ItemBonusReady, GiftIconProfile);
        }

        private void ClaimCashNotification(int time)
        {
            ScheduleNotification(time, Config.ClaimCashNotification, NotificationId.CashBonusReady, GiftIconProfile);
        }

        private void UnclaimedItemNotification()
        {
            ScheduleNotification(Config.UnclaimedItemBonusNotification, NotificationId.UnclaimedItem, GiftIconProfile);
        }

        private void UnclaimedCashNotification()
        {
            ScheduleNotification(Config.UnclaimedCashBonusNotification, NotificationId.UnclaimedCash, GiftIconProfile);
        }

        private void ReactivationPushNotification()
        {
            ScheduleNotification(Config.ReactivationPushNotification, NotificationId.ReactivationPush, HeartIconProfile);
        }

        private void ScheduleNotification(NotificationData data, NotificationId id, string profile)
        {
            ScheduleNotification(data.triggerInSeconds, data, id, profile);
        }

        private void ScheduleNotification(int time, CustomTimeNotificationData data, NotificationId id, string profile)
        {
            // Entries disabled in config are skipped silently.
            if (data.enabled)
            {
                ScheduleNotification(time, data.title, data.text, id, profile);
            }
        }

        private void HandleSetBadge()
        {
            if (!IsEnabledAndInitialized())
            {
                return;
            }

            bool giftIsReady = IsRetentionGiftReady();
            // The badge shows 1 only while a gift is ready to claim; otherwise it is cleared.
            int badgeNumber = giftIsReady ? 1 : 0;
            SetBadge(badgeNumber);
        }

        private void SetBadge(int badgeNumber)
        {
            if (deviceSupportBadges)
            {
                Manager.Instance.SetBadge(badgeNumber);
            }
        }

        private void ScheduleNotification(int triggeredInSeconds, string title, string text, NotificationId id, string profile)
        {
            int notificationDelay = Config.AdjustDelayBySilenceTime(triggeredInSeconds);
            // Reactivation pushes carry -1 as their badge number, as does every notification on
            // devices without badge support; the others carry 1.
            var badgeNo = id == NotificationId.ReactivationPush ? -1 : 1;
            
            if (!deviceSupportBadges)
            {
                badgeNo = -1;
            }

            // Title and text are percent-encoded before being handed to the manager.
            text = Uri.EscapeDataString(text);
            title = Uri.EscapeDataString(title);
            Manager.Instance.ScheduleNotification(notificationDelay, title, text, (int) id, null, profile, badgeNo, null);
        }
    }
}
