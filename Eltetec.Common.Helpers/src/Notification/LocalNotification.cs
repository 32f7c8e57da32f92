/*
 * Plain settable data for a local notification: title, subtitle, badge count, date, body content
 * and a five-level priority whose default value is Default.
 */
using System;

namespace Eltetec.Common.Helpers.Notification
{
    public class LocalNotification
    {
        public enum NotificationPriority
        {
            Default,
            Urgent,
            High,
            Medium,
            Low
        }

        public string Title { get; set; }
        public string SubTitle { get; set; }
        public int Badge { get; set; }
        public DateTime Date { get; set; }
        public string Content { get; set; }
        public NotificationPriority Priority { get; set; }
    }
}
