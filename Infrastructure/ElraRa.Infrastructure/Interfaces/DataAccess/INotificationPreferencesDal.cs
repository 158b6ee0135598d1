/*
 * Data access for notification preferences. Defaults are read by vendor, role and service package,
 * while a user's own preferences are set or deleted per user id and an optional account id, with
 * each write returning a BooleanResult.
 */
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Interfaces.Settings.NotificationPreferences;

namespace ElraRa.Infrastructure.Interfaces.DataAccess
{
    public interface INotificationPreferencesDal
    {
        INotificationPreferences GetDefaultNotificationPreferences(int vendorId, int roleId, int servicePackageId);
        BooleanResult SetUserNotificationPreferences(int userId, int? accountId, INotificationPreferences notificationPreferences);
        BooleanResult DeleteUserNotificationPreferences(int userId, int? accountId);
    }
}
