/*
 * Entity tying a notification row in ActvtAlrtStsTbl to a CmsUserTbl user, with an integer Status
 * and UTC creation and update times.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UserNotifications
{
    public int Id { get; set; }

    public int NotificationId { get; set; }

    public int UserId { get; set; }

    public int Status { get; set; }

    public DateTime CreatedUtc { get; set; }

    public DateTime UpdatedUtc { get; set; }

    public virtual ActvtAlrtStsTbl Notification { get; set; } = null!;

    public virtual CmsUserTbl User { get; set; } = null!;
}
