/*
 * Defines a three-state authorization status and a contract that asynchronously enables or checks
 * notifications and schedules a LocalNotification, optionally on a Channel that defaults to null.
 */
using System.Threading.Tasks;
using Eltetec.Common.Helpers.Notification;

namespace Eltetec.Common.Helpers.Abstractions
{
    public enum NotificationAuthorisationStatus
    {
        NotDetermined,
        Allowed,
        Denied
    }

    public interface INotificationHelper
    {
        Task<bool> EnableNotifications();
        Task<NotificationAuthorisationStatus> CheckNotificationsStatus();
        void CreateLocalNotification(LocalNotification notification, Channel channel = null);
    }
}
