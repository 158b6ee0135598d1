namespace ElraRa.Infrastructure.Interfaces.Notification
{
    public interface INotificationEventHandler
    {
    }
}
