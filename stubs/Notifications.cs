// Stand-in for Area730's Android notifications: no device. A scheduled notification is written to
// the console with its id, delay and repeat.
using UnityEngine;

namespace Area730.Notifications
{
    public class Notification
    {
        public int id;
        public string title;
        public long delay, interval;
        public bool repeating;
    }

    public class NotificationBuilder
    {
        readonly Notification notification;

        public NotificationBuilder(int id, string title, string body) =>
            notification = new Notification { id = id, title = title };

        /// <summary>
        /// Ignores its argument, as do the next three setters, where the real builder stores each
        /// value.
        /// </summary>
        public NotificationBuilder setTicker(string ticker) => this;
        public NotificationBuilder setDefaults(int defaults) => this;
        public NotificationBuilder setGroup(string group) => this;
        public NotificationBuilder setColor(string color) => this;

        public NotificationBuilder setDelay(long delay)
        {
            notification.delay = delay;
            return this;
        }

        public NotificationBuilder setRepeating(bool repeating)
        {
            notification.repeating = repeating;
            return this;
        }

        public NotificationBuilder setInterval(long interval)
        {
            notification.interval = interval;
            return this;
        }

        public Notification build() => notification;
    }

    public static class AndroidNotifications
    {
        /// <summary>
        /// Only writes to the console; nothing is scheduled on a device.
        /// </summary>
        public static void scheduleNotification(Notification n) =>
            Debug.Log("Notification " + n.id + " \"" + n.title + "\" scheduled in " + n.delay / 1000 + " s"
                + (n.repeating ? ", every " + n.interval / 1000 + " s" : ""));
    }
}
