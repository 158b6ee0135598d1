/*
 * Works out and stores per-vendor default alert and communication settings for users, kept as rows
 * in the AlertPreferencesDefaults table keyed by vendor, role, optional service package and
 * optional role subtype. Reads check the vendor and role rules, resolve the service package code
 * to an id, and then either map the first matching row or fall back to every flag switched on. The
 * admin read first confirms the user's security level, then reuses the general read. Both writes
 * copy flags through one shared helper that requires every flag to be present. Each method opens
 * and disposes its own database context.
 */
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.ServicePackages;


namespace ElraRa.DataAccess
{
    /// <summary>
    /// Only the two injected data-access objects are kept between calls; everything else is read
    /// from a fresh context inside each method.
    /// </summary>
    public class AlertPreferencesDefaultsDal : IAlertPreferencesDefaultsDal
    {
        /// <summary>
        /// Used only to reject unknown vendor ids before any defaults are looked up.
        /// </summary>
        private readonly IVendorsDal _vendorsDal;
        /// <summary>
        /// Resolves a service package code to a package within one vendor; the package's Id then
        /// filters the defaults query.
        /// </summary>
        private readonly IServicePackageDataAccess _servicePackageDataAccess;

        public AlertPreferencesDefaultsDal(IVendorsDal vendorsDal, IServicePackageDataAccess servicePackageDataAccess)
        {
            _vendorsDal = vendorsDal;
            _servicePackageDataAccess = servicePackageDataAccess;
        }

        /// <summary>
        /// Validates the inputs in order (vendor, role rules, package), so an unknown vendor is
        /// reported before any missing parameter; it then queries one row and maps it, or returns
        /// all-true defaults.
        /// </summary>
        public DefaultUserSettings GetDefaultAlertPreferences(int vendorId, AdlUserRolesEnum role, CareGiverType? caregiverType, string servicePackageCode)
        {
            int? servicePackageId;
            int? caregiverTypeVal;
            // Only existence is checked here; the vendor itself is not loaded.
            var vendorExist = _vendorsDal.IsVendorExist(vendorId);
            if (!vendorExist)
            {
                throw new BaseServerException($"{ResponseCode.ResellerNotExist} - GetVendor failed!") { Response = ResponseCode.ResellerNotExist };
            }

            // A null, empty or whitespace-only code counts as missing.
            var isServicePackageCodeExist = !string.IsNullOrWhiteSpace(servicePackageCode);

            // Customers need a package and carers need both a package and a caregiver type; any
            // other role, such as Administrator, may pass neither.
            if(role == AdlUserRolesEnum.Customer && !isServicePackageCodeExist)
                throw new BaseServerException($"{ResponseCode.BadParameter} - {"Service Package is missing!"}") { Response = ResponseCode.BadParameter };

            //Validate that role and caregiverType should to have values
            if (role == AdlUserRolesEnum.CareGiver && (!isServicePackageCodeExist || !caregiverType.HasValue))
                throw new BaseServerException($"{ResponseCode.BadParameter} - {"Both Service Package and CaregiverType are required!"}") { Response = ResponseCode.BadParameter };

            // Stays null when no code was given, which turns off the package filter in the query
            // below.
            IVendorServicePackage vendorServicePackage = null;

            if (isServicePackageCodeExist)
            {
                // The lookup is scoped to the vendor, so a code that exists only under another
                // vendor comes back null and is rejected.
                vendorServicePackage = _servicePackageDataAccess.GetPackage(vendorId, servicePackageCode);
                if (vendorServicePackage == null)
                    throw new BaseServerException($"{ResponseCode.ServicePackageMissing} - {"Service Package is missing!"}") { Response = ResponseCode.BadParameter };

            }

            

            AlertPreferencesDefaults defaultAlertPreferencesDb = null;
            using (var db = new HC_DBEntities())
            {
                servicePackageId = vendorServicePackage?.Id;
                // The enum is cast to int? so it can be compared with the nullable RoleSubType
                // column.
                caregiverTypeVal = caregiverType.HasValue ? (int?)caregiverType : null;
                // A null package id or caregiver type matches any stored value, and no ordering is
                // applied. Example: vendor 5, Administrator, no caregiver type, no code gives
                // VendorId == 5 && Role == Administrator only, so any admin row of vendor 5 can be
                // returned.
                defaultAlertPreferencesDb = db.AlertPreferencesDefaults.FirstOrDefault(c => c.VendorId == vendorId &&
                ((int)role == c.Role) &&
                (servicePackageId.HasValue == false || c.ServicePackageId == servicePackageId) &&
                (caregiverTypeVal.HasValue == false || c.RoleSubType == caregiverTypeVal));
            }

            // When no row matches, every alert and every channel is enabled, and the requested
            // role and caregiver type are echoed back.
            if(defaultAlertPreferencesDb == null)
            {
                return new DefaultUserSettings
                {
                    AlertPreferences = new AlertPreferencesSettings
                    {
                        abnormalActivity = true,
                        doorOpen = true,
                        excessiveActivity = true,
                        extremeTemperature = true,
                        lowActivity = true,
                        notAtHome = true,
                        possibleFall = true,
                        presence = true,
                        smoke = true,
                        sos = true,
                        technical = true,
                        unexpectedEntryExit = true,
                        waterLeakage = true,
                        gas = true
                    },
                    CareGiverType = caregiverType,
                    Role = role,
                    CommunicationMethods = new CommunicationMethodsSettings
                    {
                        sendAlertsByEmail = true,
                        sendAlertsBySMS = true,
                        sendReportsByEmail = true,
                        sendReportsBySMS = true
                    }
                };
            }

            // Some column names differ from the settings names: smoke comes from SmokeAlarm,
            // waterLeakage from WaterLeakageAlarm, gas from GetGasAlert, and alert channels come
            // from the Notification columns while report channels come from the Report columns.
            return new DefaultUserSettings
            {
                AlertPreferences = new AlertPreferencesSettings
                {
                    abnormalActivity = defaultAlertPreferencesDb.AbnormalActivity,
                    doorOpen = defaultAlertPreferencesDb.DoorOpen,
                    excessiveActivity = defaultAlertPreferencesDb.ExcessiveActivity,
                    extremeTemperature = defaultAlertPreferencesDb.ExtremeTemperature,
                    lowActivity = defaultAlertPreferencesDb.LowActivity,
                    notAtHome = defaultAlertPreferencesDb.NotAtHome,
                    possibleFall = defaultAlertPreferencesDb.PossibleFall,
                    presence = defaultAlertPreferencesDb.Presence,
                    smoke = defaultAlertPreferencesDb.SmokeAlarm,
                    sos = defaultAlertPreferencesDb.Sos,
                    technical = defaultAlertPreferencesDb.Technical,
                    unexpectedEntryExit = defaultAlertPreferencesDb.UnexpectedEntryExit,
                    waterLeakage = defaultAlertPreferencesDb.WaterLeakageAlarm,
                    gas = defaultAlertPreferencesDb.GetGasAlert
                },
                CareGiverType = caregiverType,
                Role = role,
                CommunicationMethods = new CommunicationMethodsSettings
                {
                    sendAlertsByEmail = defaultAlertPreferencesDb.EmailNotification,
                    sendAlertsBySMS = defaultAlertPreferencesDb.SMSNotification,
                    sendReportsByEmail = defaultAlertPreferencesDb.EmailReport,
                    sendReportsBySMS = defaultAlertPreferencesDb.SMSReport
                }
            };
        }

        /// <summary>
        /// Takes the vendor from the user's record and reads that vendor's administrator defaults
        /// with no package or caregiver filter.
        /// </summary>
        public DefaultUserSettings GetAdminDefaultAlertPreferences(int userId)
        {
            using (var db = new HC_DBEntities())
            {
                // Only users whose SecurityLevelId is 1 qualify; any other user id ends in the
                // exception below.
                var user = db.CmsUserTbl.FirstOrDefault(o => o.CmsUserId == userId && o.SecurityLevelId == 1);
                if (user == null)
                {
                    throw new BaseServerException("User is not Administrator");
                }

                // This call opens its own context while this one is still open; the two do not
                // share tracked entities.
                return GetDefaultAlertPreferences(user.VendorId, AdlUserRolesEnum.Administrator, null, null);

            }
        }

        /// <summary>
        /// Inserts only when the vendor has no administrator row yet; an existing row is left
        /// untouched and the passed settings are dropped.
        /// </summary>
        public void AddAdminDefaultDefaultAlertPreferences(DefaultUserSettings defaultUserSettings, int vendorId)
        {
            const AdlUserRolesEnum adminRole = AdlUserRolesEnum.Administrator;

            using (var db = new HC_DBEntities())
            {
                // Matches any administrator row of the vendor, whatever its package or subtype.
                var currentAlert = db.AlertPreferencesDefaults.FirstOrDefault(c => c.VendorId == vendorId && (int)adminRole == c.Role);
                if (currentAlert != null)
                {
                    //ignore add, alert already exist
                    return;
                }

                // Role and RoleSubType come from the passed settings, not from adminRole. No
                // service package is set on this row.
                var alertPreferences = new AlertPreferencesDefaults
                {
                    VendorId = vendorId,
                    ServiceType = null,
                    Role = (int)defaultUserSettings.Role,
                    RoleSubType = (int?)defaultUserSettings.CareGiverType
                };

                // Throws if any flag in the settings is null, in which case nothing is saved.
                SetDefaultAlertPreferencesDb(alertPreferences, defaultUserSettings);

                db.AlertPreferencesDefaults.AddOrUpdate(alertPreferences);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Copies all fourteen alert flags and four channel flags onto the entity. Each value is
        /// read through .Value, so a null flag throws InvalidOperationException, and a null
        /// AlertPreferences or CommunicationMethods object throws NullReferenceException.
        /// </summary>
        private void SetDefaultAlertPreferencesDb(AlertPreferencesDefaults alertPreferencesDefaultDb, DefaultUserSettings alertPreferences)
        {
            alertPreferencesDefaultDb.Sos = alertPreferences.AlertPreferences.sos.Value;
            alertPreferencesDefaultDb.DoorOpen = alertPreferences.AlertPreferences.doorOpen.Value;
            alertPreferencesDefaultDb.NotAtHome = alertPreferences.AlertPreferences.notAtHome.Value;
            alertPreferencesDefaultDb.Presence = alertPreferences.AlertPreferences.presence.Value;
            alertPreferencesDefaultDb.LowActivity = alertPreferences.AlertPreferences.lowActivity.Value;
            alertPreferencesDefaultDb.ExcessiveActivity = alertPreferences.AlertPreferences.excessiveActivity.Value;
            alertPreferencesDefaultDb.PossibleFall = alertPreferences.AlertPreferences.possibleFall.Value;
            alertPreferencesDefaultDb.AbnormalActivity = alertPreferences.AlertPreferences.abnormalActivity.Value;
            alertPreferencesDefaultDb.UnexpectedEntryExit = alertPreferences.AlertPreferences.unexpectedEntryExit.Value;
            alertPreferencesDefaultDb.SmokeAlarm = alertPreferences.AlertPreferences.smoke.Value;
            alertPreferencesDefaultDb.WaterLeakageAlarm = alertPreferences.AlertPreferences.waterLeakage.Value;
            alertPreferencesDefaultDb.ExtremeTemperature = alertPreferences.AlertPreferences.extremeTemperature.Value;
            alertPreferencesDefaultDb.Technical = alertPreferences.AlertPreferences.technical.Value;
            alertPreferencesDefaultDb.GetGasAlert = alertPreferences.AlertPreferences.gas.Value;

            // Report flags go to the Report columns and alert flags to the Notification columns,
            // the reverse of the mapping used when reading.
            alertPreferencesDefaultDb.EmailReport = alertPreferences.CommunicationMethods.sendReportsByEmail.Value;
            alertPreferencesDefaultDb.SMSReport = alertPreferences.CommunicationMethods.sendReportsBySMS.Value;
            alertPreferencesDefaultDb.EmailNotification = alertPreferences.CommunicationMethods.sendAlertsByEmail.Value;
            alertPreferencesDefaultDb.SMSNotification = alertPreferences.CommunicationMethods.sendAlertsBySMS.Value;
        }

        /// <summary>
        /// Updates or creates one row per entry in the list for the given package, then saves all
        /// changes in a single call.
        /// </summary>
        public void AddOrUpdateUserDefaultAlertPreferences(List<DefaultUserSettings> defaultUsersSettings, int servicePackageId)
        {
            using (var db = new HC_DBEntities())
            {
                ServicePackages servicePackageDb = db.ServicePackages.FirstOrDefault(o => o.Id == servicePackageId);
                // An unknown package id returns silently without changing anything.
                if(servicePackageDb == null)
                {
                    return;
                }

                // The vendor is reached through the package's navigation property, so new rows get
                // the package's own vendor.
                var vendorId = servicePackageDb.VendorTbl.VendorId;

                // Rows are searched in this vendor collection, not through a new database query.
                var defaultAlertPreferences = servicePackageDb.VendorTbl.AlertPreferencesDefaults;

                foreach (var defaultUserSetting in defaultUsersSettings)
                {
                    // Rows must belong to this service package, and caregiver rows must also match
                    // the caregiver type. For any other role the subtype is ignored. The search
                    // only covers rows already loaded on the package's vendor.
                    var alertPreferencesDefaultDb = defaultAlertPreferences.FirstOrDefault(o => o.Role == (int)defaultUserSetting.Role
                    && o.ServicePackageId == servicePackageId
                    && (defaultUserSetting.Role == AdlUserRolesEnum.CareGiver ? o.RoleSubType == (int?)defaultUserSetting.CareGiverType : true)); //customer does not have role type

                    // A new row is tied to this service package and its vendor.
                    if (alertPreferencesDefaultDb == null)
                    {
                        //create a new one
                        alertPreferencesDefaultDb = new AlertPreferencesDefaults
                        {
                            Role = (int)defaultUserSetting.Role,
                            RoleSubType = (int?)defaultUserSetting.CareGiverType,
                            ServicePackageId = servicePackageId,
                            VendorId = vendorId
                        };
                    }

                    // A null flag throws here, partway through the loop, before SaveChanges runs,
                    // so no entry from the list is stored.
                    SetDefaultAlertPreferencesDb(alertPreferencesDefaultDb, defaultUserSetting);

                    // New rows and edits to rows that were already loaded both go through
                    // AddOrUpdate on the same context.
                    db.AlertPreferencesDefaults.AddOrUpdate(alertPreferencesDefaultDb);
                }
                
                // Stores all list entries together, so either the whole batch is saved or, if an
                // earlier step threw, none of it is.
                db.SaveChanges();
            }
        }
    }
}
