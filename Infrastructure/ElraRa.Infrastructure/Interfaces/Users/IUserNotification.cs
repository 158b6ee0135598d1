/*
 * Contract for one user notification tied to a panel id: its message, a nullable server UTC time
 * and a nullable status.
 */
namespace ElraRa.Infrastructure.Interfaces.Users;

public interface IUserNotification
{
    int NotificationId { get; set; }
    int PanelId { get; set; }
    string Message { get; set; }
    DateTime? ServerUtcTime { get; set; }
    UserNotificationStatusTypes? Status { get; set; }
}
