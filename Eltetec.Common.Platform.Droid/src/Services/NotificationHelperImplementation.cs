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

        /// <summary>
        /// The channel's importance, mapped as ConvertToNativePriority maps a priority.
        /// </summary>
        private NotificationImportance ConvertToNativeImportance(LocalNotification.NotificationPriority importance)
        {
            switch (importance)
            {
                case LocalNotification.NotificationPriority.High:
                    return NotificationImportance.High;
                case LocalNotification.NotificationPriority.Urgent:
                    return NotificationImportance.Max;
                case LocalNotification.NotificationPriority.Low:
                    return NotificationImportance.Low;
                default:
                    return NotificationImportance.Default;
            }
        }

        public void CreateLocalNotification(LocalNotification notification, Channel channel = null)
        {
            // From Android 8.0 a notification shows only on a channel that exists, so the channel
            // (a general one when none is given) is created first; its importance then decides how
            // the notification behaves, and the priority set below applies only on older versions.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                channel = channel ?? new Channel("Notifications", null);
                NotificationManager.FromContext(Application.Context).CreateNotificationChannel(
                    new NotificationChannel(channel.Id, channel.Name, ConvertToNativeImportance(channel.Importance)) { Description = channel.Description });
            }
            NotificationCompat.Builder builder = channel == null ? new NotificationCompat.Builder(Application.Context) : new NotificationCompat.Builder(Application.Context, channel.Id);

            // The app declares no icon of its own, so the system's default app icon, the one its
            // launcher shows, is the small icon that every notification needs.
            builder.SetSmallIcon(Android.Resource.Drawable.SymDefAppIcon)
                   .SetContentTitle(notification.Title)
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
