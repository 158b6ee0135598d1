/*
 * Reads and writes default user settings. Reads look up by vendor, role, optional caregiver type
 * and service package code, or by an admin's user id. Writes add or update a batch for one service
 * package, or add admin defaults for a vendor.
 */
using System.Collections.Generic;
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Settings.Adl
{
    public interface IAlertPreferencesDefaultsDal
    {
        DefaultUserSettings GetDefaultAlertPreferences(int vendorId, AdlUserRolesEnum role, CareGiverType? caregiverType, string servicePackageCode);
        DefaultUserSettings GetAdminDefaultAlertPreferences(int userId);
        void AddOrUpdateUserDefaultAlertPreferences(List<DefaultUserSettings> defaultUsersSettings, int servicePackageId);
        void AddAdminDefaultDefaultAlertPreferences(DefaultUserSettings defaultUserSettings, int vendorId);
    }
}
