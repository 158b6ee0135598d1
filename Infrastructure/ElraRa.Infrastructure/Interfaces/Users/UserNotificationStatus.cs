/*
 * Pairs a notification id with a required, non-nullable status.
 */
namespace ElraRa.Infrastructure.Interfaces.Users;

public class UserNotificationStatus
{
    public int NotificationId { get; set; }

    public UserNotificationStatusTypes Status { get; set; }
}
