namespace ElraRa.Infrastructure.Interfaces.Notification.Push;

public interface IPushNotificationDataAccess
{
}
