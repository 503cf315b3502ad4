// Stands in for the UTNotifications plugin's Manager and ReceivedNotification (Universal Tools,
// local notifications): it writes what it was given to the log and keeps the scheduled list.
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
    /// <summary>
    /// A notification button; NotificationsModule never passes any.
    /// </summary>
    public sealed class Button
    {
        internal Button()
        {
        }
    }

    /// <summary>
    /// The notification the player tapped.
    /// </summary>
    public sealed class ReceivedNotification
    {
        public readonly int id;
    }

    /// <summary>
    /// One scheduled notification, as given to ScheduleNotification.
    /// </summary>
    internal sealed class ScheduledNotification
    {
        internal int Id;
        internal int TriggerInSeconds;
        internal string Text;
    }

    public sealed class Manager
    {
        public delegate void OnNotificationClickHandler(ReceivedNotification notification);

        private static Manager instance;

        private readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

        static Manager()
        {
            Engine.Resetting += () => instance = null;
        }

        private Manager()
        {
        }

        public event OnNotificationClickHandler OnNotificationClicked;

        /// <summary>
        /// One per launch; a fresh one after an engine reset.
        /// </summary>
        public static Manager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Manager();
                }
                return instance;
            }
        }

        internal bool Initialized { get; private set; }

        /// <summary>
        /// For tests: the notifications waiting to fire, in the order they were scheduled.
        /// </summary>
        internal IReadOnlyList<ScheduledNotification> Scheduled
        {
            get { return this.scheduled; }
        }

        public bool Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
        {
            Debug.Log("UTNotifications: Initialize(willHandleReceivedNotifications: " + willHandleReceivedNotifications
                      + ", startId: " + startId + ", incrementalId: " + incrementalId + ")");
            this.Initialized = true;
            return true;
        }

        public void CancelAllNotifications()
        {
            Debug.Log("UTNotifications: CancelAllNotifications (" + this.scheduled.Count + " scheduled)");
            this.scheduled.Clear();
        }

        public void CancelNotification(int id)
        {
            Debug.Log("UTNotifications: CancelNotification(" + id + ")");
            this.scheduled.RemoveAll(n => n.Id == id);
        }

        public void SetBadge(int badgeNumber)
        {
            Debug.Log("UTNotifications: SetBadge(" + badgeNumber + ")");
        }

        /// <summary>
        /// Schedules a notification; one with the same id replaces the earlier one.
        /// </summary>
        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData,
                                         string notificationProfile, int badgeNumber, ICollection<Button> buttons)
        {
            if (!this.Initialized)
            {
                Debug.LogWarning("UTNotifications: ScheduleNotification called before Initialize");
            }
            Debug.Log("UTNotifications: ScheduleNotification(id: " + id + ", in " + triggerInSeconds + " s, title: \"" + title
                      + "\", text: \"" + text + "\", profile: " + notificationProfile + ", badge: " + badgeNumber
                      + ", userData: " + (userData != null ? userData.Count : 0) + ", buttons: " + (buttons != null ? buttons.Count : 0) + ")");
            this.scheduled.RemoveAll(n => n.Id == id);
            this.scheduled.Add(new ScheduledNotification
            {
                Id = id,
                TriggerInSeconds = triggerInSeconds,
                Text = text,
            });
        }
    }
}
