/*
 * Reads and writes notification preferences through an Entity Framework context (HC_DBEntities),
 * opened fresh for each call. Defaults are looked up by role and service package and copied into
 * IoC-resolved preference objects. Saving user preferences first checks that every event group
 * belongs to the user's vendor. It then replaces the user's stored rows, for one account or for
 * all of them, in a single SaveChanges. Deleting removes the same set of rows without adding new
 * ones.
 */
using System.Linq;

using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;

using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Interfaces.DataAccess;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Settings.NotificationPreferences;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Settings;

namespace ElraRa.DataAccess
{
    public class NotificationPreferencesDal : INotificationPreferencesDal
    {
        private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;
        private readonly IVendorsDal _vendorsDal;

        private readonly Logger _logger = new Logger(typeof(NotificationPreferencesDal), ElraRaLogicalUnit.NotificationPreferences);

        public NotificationPreferencesDal(IVendorsDal vendorsDal, IDateTimeProviderDataAccess dateTimeProviderDataAccess)
        {
            _vendorsDal = vendorsDal;
            _dateTimeProviderDataAccess = dateTimeProviderDataAccess;
        }

        public INotificationPreferences GetDefaultNotificationPreferences(int vendorId, int roleId, int servicePackageId)
        {
            // The container supplies the result object, and the loop below adds to its Preferences
            // collection.
            var result = IocManager.Instance.Resolve<INotificationPreferences>();
            using (HC_DBEntities entities = new HC_DBEntities())
            {
                var defaultNotificationPreferences = entities.DefaultNotificationPreferences;
                var servicePackages = entities.ServicePackages;

                // The join keeps only defaults whose ServicePackageId matches an existing service
                // package. The filter uses servicePackageId and roleId only.
                var res = (from defaultNotificationPreference in defaultNotificationPreferences
                           join servicePack in servicePackages on defaultNotificationPreference.ServicePackageId equals servicePack.Id
                           where defaultNotificationPreference.ServicePackageId == servicePackageId &&
                                 defaultNotificationPreference.RoleId == roleId
                           select defaultNotificationPreference).ToList();


                // Only the channel and event-group ids are copied into each new preference object.
                foreach (var r in res)
                {
                    var defaultNotificationPreference = IocManager.Instance.Resolve<INotificationPreference>();
                    defaultNotificationPreference.CommunicationChannelId = r.CommunicationChannelId;
                    defaultNotificationPreference.EventGroupId = r.EventGroupId;
                    result.Preferences.Add(defaultNotificationPreference);
                }
                return result;
            }
        }

        public BooleanResult SetUserNotificationPreferences(int userId, int? accountId, INotificationPreferences notificationPreferences)
        {
            //validation
            if (notificationPreferences == null)
            {
                // A null preferences object is reported as a validation error, and nothing is read
                // or written.
                return new BooleanResult { Value = false, Response = ResponseCode.ValidationError_ObjectIsEmpty };
            }

            // The vendor and the database UTC time are fetched once. Every row written below
            // shares the same CreatedUtc and UpdatedUtc.
            var userVendor = _vendorsDal.GetVendorIdByUserId(userId);
            var now = _dateTimeProviderDataAccess.GetDbUtcTime();
            using (HC_DBEntities entities = new HC_DBEntities())
            {
                foreach (var preference in notificationPreferences.Preferences)
                {
                    // Each event group must exist for the user's vendor. The first one that fails
                    // returns a validation error before any row is removed, so nothing is changed.
                    var isUserEventGroup = entities.EventGroups.FirstOrDefault(eg => eg.VendorId == userVendor && eg.Id == preference.EventGroupId);

                    if (isUserEventGroup == null)
                    {
                        return new BooleanResult { Value = false, Response = ResponseCode.ValidationError_ObjectIsEmpty };
                    }
                }

                // With a null accountId, every row for the user is removed across all accounts;
                // otherwise only that account's rows go. An empty Preferences list therefore just
                // clears them.
                var existingUserNotificationPreferences = accountId != null ? entities.UserNotificationPreferences.Where(n => n.UserId == userId && n.AccountId == accountId.Value).ToList() : entities.UserNotificationPreferences.Where(n => n.UserId == userId).ToList();
                foreach (var existingUserNotificationPreference in existingUserNotificationPreferences)
                {
                    entities.UserNotificationPreferences.Remove(existingUserNotificationPreference);
                }
                foreach (var notificationPreference in notificationPreferences.Preferences)
                {
                    // AddOrUpdate matches rows by key. The old rows are already marked for
                    // removal, so the new set replaces them.
                    entities.UserNotificationPreferences.AddOrUpdate(new UserNotificationPreferences
                    {
                        UserId = userId,
                        AccountId = accountId,
                        CommunicationChannelId = notificationPreference.CommunicationChannelId,
                        EventGroupId = notificationPreference.EventGroupId,
                        CreatedUtc = now,
                        UpdatedUtc = now,

                    });
                }

                // A single SaveChanges commits the removals and additions together.
                entities.SaveChanges();

                return new BooleanResult { Value = true, Response = ResponseCode.Success };
            }
        }

        public BooleanResult DeleteUserNotificationPreferences(int userId, int? accountId)
        {
            using (HC_DBEntities entities = new HC_DBEntities())
            {
                // Every matching row for the user, or for the user and account, is removed.
                var res = accountId != null ? entities.UserNotificationPreferences.Where(n => n.UserId == userId && n.AccountId == accountId.Value).ToList() : entities.UserNotificationPreferences.Where(n => n.UserId == userId).ToList();
                foreach (var r in res)
                {
                    entities.UserNotificationPreferences.Remove(r);
                }
                entities.SaveChanges();

                // Success is returned even when no rows matched.
                return new BooleanResult { Value = true, Response = ResponseCode.Success };
            }
        }
    }
}
