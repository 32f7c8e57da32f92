using Android.App;
using Android.OS;
using AndroidX.Core.App;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Helpers.Notification;
using System;
using System.Threading.Tasks;

namespace Eltetec.Common.Platform.Droid.Services
{
    public class NotificationHelperImplementation : INotificationHelper
    {
        /// <summary>
        /// Medium and any unmapped value fall back to default priority.
        /// </summary>
        private int ConvertToNativePriority(LocalNotification.NotificationPriority priority)
        {
            switch (priority)
            {
                case LocalNotification.NotificationPriority.Default:
                    return NotificationCompat.PriorityDefault;
                case LocalNotification.NotificationPriority.High:
                    return NotificationCompat.PriorityHigh;
                case LocalNotification.NotificationPriority.Urgent:
                    return NotificationCompat.PriorityMax;
                case LocalNotification.NotificationPriority.Low:
                    return NotificationCompat.PriorityLow;
                default:
                    return NotificationCompat.PriorityDefault;
            }
        }

        public void CreateLocalNotification(LocalNotification notification, Channel channel = null)
        {
            // From Android 8.0 the channel's importance decides how the notification behaves, and
            // the priority set below applies only on older versions.
            NotificationCompat.Builder builder = channel == null ? new NotificationCompat.Builder(Application.Context) : new NotificationCompat.Builder(Application.Context, channel.Id);

            builder.SetContentTitle(notification.Title)
                   .SetContentText(notification.Content)
                   .SetPriority(ConvertToNativePriority(notification.Priority))
                   .SetWhen(DateTimeOffset.Now.ToUnixTimeMilliseconds());
            NotificationManagerCompat notificationManager = NotificationManagerCompat.From(Application.Context);
            // Each notification gets a random id, so notifications normally don't replace one
            // another. A repeated id would replace the earlier one.
            notificationManager.Notify(new Random().Next(), builder.Build());
        }
        /// <summary>
        /// Always reports success; nothing is requested from the user.
        /// </summary>
        public Task<bool> EnableNotifications()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Always reports Allowed without querying the system.
        /// </summary>
        public Task<NotificationAuthorisationStatus> CheckNotificationsStatus()
        {
            return Task.FromResult(NotificationAuthorisationStatus.Allowed);
        }
    }
}
