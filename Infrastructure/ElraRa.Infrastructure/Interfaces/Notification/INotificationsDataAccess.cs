namespace ElraRa.Infrastructure.Interfaces.Notification;

public interface INotificationsDataAccess
{
}
