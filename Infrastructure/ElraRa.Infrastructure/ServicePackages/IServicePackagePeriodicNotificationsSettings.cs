/*
 * Yields a push delay as an int for a given notification response action.
 */
using ElraRa.Infrastructure.Interfaces.Notification;

namespace ElraRa.Infrastructure.ServicePackages;

public interface IServicePackagePeriodicNotificationsSettings
{
    int CalculatePushDelay(PushNotificationResponseActionEnum notificationResponseAction);
}
