/*
 * Plain settable notification; ServerUtcTime and Status stay null until set, the ids stay 0, and
 * Message stays null.
 */
namespace ElraRa.Infrastructure.Interfaces.Users;

public class UserNotification : IUserNotification
{
    public int NotificationId { get; set; }
    public int PanelId { get; set; }
    public string Message { get; set; }
    public DateTime? ServerUtcTime { get; set; }
    public UserNotificationStatusTypes? Status { get; set; }
}
