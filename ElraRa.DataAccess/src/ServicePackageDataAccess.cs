/*
 * Reads and writes vendor service packages through an Entity Framework context opened per public
 * call, turning ServicePackages rows, their hardware links and their key/value default rows into
 * package objects resolved from the IoC container. AddOrUpdateServicePackage and
 * AddOrUpdateServicePackageDefaultSettings both upsert a package's default rows by settings-type
 * name before a single SaveChanges. Defaults are stored as strings:
 * SetServicePackageDefaultSettings writes booleans as "1"/"0" and GetServicePackageDefaultSettings
 * reads them back. SetServicePackage moves an account to another package, records a history row of
 * its prior state and replaces its per-account settings.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using LORRITOR.Zeus.Core.Model.Enums;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Entites.ServicePackges;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.ServicePackages;
using ElraRa.Infrastructure.States;

namespace ElraRa.DataAccess
{
    /// <summary>
    /// Data access for service packages. The only instance state is the injected date-time
    /// provider, used for the UTC timestamps written on package and default rows.
    /// </summary>
    public class ServicePackageDataAccess : IServicePackageDataAccess
    {
        /// <summary>
        /// Source of the UTC "now" stamped on CreatedUtc and UpdatedUtc of packages and default
        /// rows. SetServicePackage takes its time from the states manager instead.
        /// </summary>
        private readonly IDateTimeProvider _dateTimeProvider;

        public ServicePackageDataAccess(IDateTimeProvider dateTimeProvider)
        {
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Returns every package of every vendor. Mapping runs inside the using block, so the
        /// navigation collections read by the mapper are read before the context is disposed.
        /// </summary>
        public List<IVendorServicePackage> GetAllPackages()
        {
            using (var ctx = new HC_DBEntities())
                return GetAllPackages(ctx);
        }

        private List<IVendorServicePackage> GetAllPackages(HC_DBEntities ctx)
        {
            var packages = new List<IVendorServicePackage>();

            // Enumerates the whole DbSet with no vendor filter. Each row goes through the same
            // mapper as the single-package reads.
            foreach (var p in ctx.ServicePackages)
                packages.Add(GetPackageFromPackageDb(p));

            return packages;
        }

        public IVendorServicePackages GetPackages(int vendorId)
        {
            using (var ctx = new HC_DBEntities())
            {
                // The collection comes from the container, so its concrete type and any behaviour
                // of Add are decided by the registration.
                var packages = IocManager.Instance.Resolve<IVendorServicePackages>();

                // The vendor filter runs in the database. ToList ends the query before mapping
                // reads the related collections of each row.
                var packagesDb = ctx.ServicePackages.Where(o => o.VendorId == vendorId).ToList();
                foreach (var p in packagesDb)
                    packages.Add(GetPackageFromPackageDb(p));

                return packages;
            }
        }

        public IVendorServicePackage GetPackage(int vendorId, string packageCode)
        {
            using (var ctx = new HC_DBEntities())
            {
                var packageDb = GetServicePackageDb(ctx, vendorId, packageCode);
                // Returns null rather than throwing when no package matches the vendor and code.
                return packageDb == null ? null : GetPackageFromPackageDb(packageDb);
            }
        }

        private ServicePackages GetServicePackageDb(HC_DBEntities ctx, int vendorId, string packageCode)
        {
            // Only the vendor filter is sent to the database. The code match runs in memory with
            // invariant, case-insensitive comparison, so "Gold" finds a row stored as "GOLD". The
            // first such row wins.
            return ctx.ServicePackages.Where(o => o.VendorId == vendorId).ToList().FirstOrDefault(
                o => o.CodeName.Equals(packageCode, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Upserts a package by vendor and case-insensitive code. A new row gets a fresh GUID
        /// ExternalId and its SupportsAnalysis and CreatedUtc values; an existing row keeps those
        /// and only has its mutable fields overwritten. Hardware links are only added, never
        /// removed. Defaults are upserted, and one SaveChanges commits everything.
        /// </summary>
        public IVendorServicePackage AddOrUpdateServicePackage(int vendorId, IVendorServicePackage servicePackage, List<ServicePackagePanelWareTypeDto> servicePackagePanelHardwares)
        {
            // A null list is treated as "no links requested", so an existing package keeps its
            // links unchanged.
            if (servicePackagePanelHardwares == null)
                servicePackagePanelHardwares = new List<ServicePackagePanelWareTypeDto>();

            // One timestamp is taken for the whole call, so the package, any demoted defaults and
            // the setting rows share the same UpdatedUtc.
            var now = _dateTimeProvider.Get(DateTimeProviderTypeEnum.UTC).Value;

            using (var ctx = new HC_DBEntities())
            {
                var servicePackageHardwaresDb = new List<ServicePackageHardwares>();

                // All of the vendor's packages are loaded because the same list is reused below to
                // clear IsDefault on the others.
                var allSeriviecPackages = ctx.ServicePackages.Where(o => o.VendorId == vendorId).ToList();
                var servicePackageDb = allSeriviecPackages.FirstOrDefault(
                    o => o.CodeName.Equals(servicePackage.PackageCode, StringComparison.InvariantCultureIgnoreCase));
                if (servicePackageDb == null)
                {
                    servicePackageDb = new ServicePackages
                    {
                        VendorId = vendorId,
                        CodeName = servicePackage.PackageCode,
                        ExternalId = Guid.NewGuid().ToString(),
                        SupportsAnalysis = servicePackage.SupportsAnalysis,
                        CreatedUtc = now
                    };

                    // Only a new row is registered here. An existing row is already tracked from
                    // the query above.
                    ctx.ServicePackages.AddOrUpdate(servicePackageDb);
                }
                else
                {
                    // Snapshot of the existing links, used only to skip pairs that are already
                    // stored. A new package starts with an empty snapshot, so every requested pair
                    // is added.
                    servicePackageHardwaresDb = servicePackageDb.ServicePackageHardwares.ToList();
                }

                servicePackageDb.EnabledForNewAccount = servicePackage.EnabledForNewAccount;
                servicePackageDb.IsDefault = servicePackage.IsDefault;
                servicePackageDb.ServiceRanking = servicePackage.Order;
                servicePackageDb.UpdatedUtc = now;
                // Keeps at most one default among the vendor's loaded packages. Every other
                // package flagged IsDefault is cleared and restamped. The reference comparison
                // excludes the row being saved.
                if (servicePackageDb.IsDefault)
                {
                    var currentDefaultPackages = allSeriviecPackages.Where(o => o != servicePackageDb && o.IsDefault);
                    foreach (var currentDefaultPackage in currentDefaultPackages)
                    {
                        currentDefaultPackage.IsDefault = false;
                        currentDefaultPackage.UpdatedUtc = now;

                        ctx.ServicePackages.AddOrUpdate(currentDefaultPackage);
                    }
                }

                //Adding wares
                foreach (var newServicePackageHardware in servicePackagePanelHardwares.Where(o => servicePackageHardwaresDb.Find(hardware => hardware.ControlPanelServicePackageId == (int)o.PanelServicePackage && hardware.DeviceTypeId == ((int)o.PanelDeviceType)) == null))
                {
                    // A link is keyed by the pair (panel service package, device type) as ints.
                    // Example: stored (2,5) and requested (2,5),(3,5) gives only (3,5) added. A
                    // stored pair that is missing from the request stays.
                    var servicePackageHardwaresToAdd = new ServicePackageHardwares
                    {
                        ControlPanelServicePackageId = (int)newServicePackageHardware.PanelServicePackage,
                        DeviceTypeId = (int)newServicePackageHardware.PanelDeviceType,
                        ServicePackage = servicePackageDb
                    };
                    // Attached through the package's navigation collection, so the link also works
                    // for a package that has no key yet.
                    servicePackageDb.ServicePackageHardwares.Add(servicePackageHardwaresToAdd);
                }

                // Runs before SaveChanges so the package, its links and its defaults are committed
                // together. Null DefaultSettings writes no default rows.
                UpdateServicePackageDefaultSettingsToDb(ctx, servicePackageDb, servicePackage.DefaultSettings);

                ctx.SaveChanges();
                // Mapped from the tracked entity after the save, so values set by the save are
                // included in the result.
                return GetPackageFromPackageDb(servicePackageDb);
            }
        }

        /// <summary>
        /// Upserts only the default rows of an existing package. It throws BaseServerException with
        /// NoRecordFound when the vendor and code match nothing, and returns the defaults read back
        /// from the package after the save.
        /// </summary>
        public IServicePackageDefaultSettings AddOrUpdateServicePackageDefaultSettings(int vendorId, string servicePackageCode, IServicePackageDefaultSettings servicePackageDefaultSettings)
        {
            using (var ctx = new HC_DBEntities())
            {
                var servicePackageDb = GetServicePackageDb(ctx, vendorId, servicePackageCode);
                if (servicePackageDb == null)
                    throw new BaseServerException
                    {
                        Response = ResponseCode.NoRecordFound,
                        AdditionalDetails = string.Format("Service Package not found by vendor: {0} and code: {1}", vendorId, servicePackageCode)
                    };
                UpdateServicePackageDefaultSettingsToDb(ctx, servicePackageDb, servicePackageDefaultSettings);
                ctx.SaveChanges();

                return GetPackageDefaultSettingsFromPackageDb(servicePackageDb.ServicePackageDefaults);
            }
        }
        /// <summary>
        /// First throws when no account has this number. Null is returned only when the account
        /// exists but has no package.
        /// </summary>
        public IVendorServicePackage GetPackageForAccount(string accountNumber)
        {
            using (var ctx = new HC_DBEntities())
            {
                var packageDb = ctx.Accounts.First(o => o.AccountNumber == accountNumber).ServicePackage;


                return packageDb == null ? null : GetPackageFromPackageDb(packageDb);
            }
        }
        /// <summary>
        /// Resolves a new package instance for each row, so results never share instances.
        /// </summary>
        private IVendorServicePackage GetPackageFromPackageDb(ServicePackages packageDb)
        {
            var package = IocManager.Instance.Resolve<IVendorServicePackage>();
            return FillPackageFromPackageDb(packageDb, package);
        }

        /// <summary>
        /// Shared by the plain mapper and by the additional-features path, which passes its own
        /// instance. Example: links (2,5) and (2,7) give codes [2], because codes are made
        /// distinct, but two ware types, because ware types are not.
        /// </summary>
        private IVendorServicePackage FillPackageFromPackageDb(ServicePackages packageDb, IVendorServicePackage package)
        {
            package.Id = packageDb.Id;
            package.PackageCode = packageDb.CodeName;
            package.EnabledForNewAccount = packageDb.EnabledForNewAccount.LoadFromDbNullableBool();
            package.IsDefault = packageDb.IsDefault;
            package.Order = packageDb.ServiceRanking;
            package.SupportsAnalysis = packageDb.SupportsAnalysis;
            package.VendorId = packageDb.VendorId;

            package.EntityClassIdentifier = packageDb.EntityClassIdentifier;

            package.ControlPanelServicePackageCodes = packageDb.ServicePackageHardwares.Select(o => o.ControlPanelServicePackageId).Distinct().ToArray();
            package.ControlPanelWareTypes = packageDb.ServicePackageHardwares.Select(o => new ServicePackagePanelWareTypeDto { PanelServicePackage = (PanelServicePackages)o.ControlPanelServicePackageId, PanelDeviceType = (PanelDeviceTypes)o.DeviceTypeId }).ToArray();

            package.DefaultSettings = GetPackageDefaultSettingsFromPackageDb(packageDb.ServicePackageDefaults);

            return package;
        }

        /// <summary>
        /// Each setting is found by an exact, case-sensitive name match; the write side matches
        /// names case-insensitively. A missing row or an empty value yields the fallback: false for
        /// the bools that pass it, null for strings and int?, and 0 for int.
        /// </summary>
        private IServicePackageDefaultSettings GetPackageDefaultSettingsFromPackageDb(ICollection<ServicePackageDefaults> packageDb)
        {
            var settings = IocManager.Instance.Resolve<IServicePackageDefaultSettings>();

            // A fresh emergency-settings object is resolved each call and then filled from the
            // rows.
            settings.DefaultEmergencyCallSettings = IocManager.Instance.Resolve<IDefaultEmergencyCallSettings>();
            settings.DefaultEmergencyCallSettings.EnableCall =
                GetServicePackageDefaultSettings(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "EnableCall"), false);
            settings.DefaultEmergencyCallSettings.EmergencyPhoneNumber =
                GetServicePackageDefaultSettings<string>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "EmergencyPhoneNumber"));
            settings.DefaultEmergencyCallSettings.AllowEmergencyPhoneModifications =
                GetServicePackageDefaultSettings(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "AllowEmergencyPhoneModifications"), false);

            settings.NotificationAddApplicationLink =
                GetServicePackageDefaultSettings(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "NotificationAddApplicationLink"), false);
            settings.NotificationAddLocationDetails =
                GetServicePackageDefaultSettings(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "NotificationAddLocationDetails"), false);
            settings.PeriodicTestPeriodDefault =
                GetServicePackageDefaultSettings<int?>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "PeriodicTestPeriod"));
            settings.ActivityReportIntervalDefault =
                GetServicePackageDefaultSettings<int?>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "ActivityReportInterval"));
            settings.UserPolicyId = GetServicePackageDefaultSettings<string>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "UserPolicyId"));
            // OfflineThreshold is read as a plain int, so a missing or empty row gives 0.
            settings.OfflineThreshold = GetServicePackageDefaultSettings<int>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "OfflineThreshold"));
            settings.RulesPolicyId = GetServicePackageDefaultSettings<string>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "RulesPolicyId"));
            settings.Affiliated = GetServicePackageDefaultSettings<string>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "Affiliated"));
            settings.MonitoringStation = GetServicePackageDefaultSettings<string>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "MonitoringStation"));

            settings.PairedDeviceOfflineAlertActive = GetServicePackageDefaultSettings<bool>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "PairedDeviceOfflineAlertActive"),false);
            // The interval row is read only when the alert flag is true. Otherwise the property
            // keeps whatever the resolved settings object starts with.
            if (settings.PairedDeviceOfflineAlertActive) 
            {
                settings.PairedDeviceOfflineAlertInterval = GetServicePackageDefaultSettings<int>(packageDb.FirstOrDefault(o => o.ServicePackageSettingsTypes.Name == "PairedDeviceOfflineAlertInterval"));
            }

            // Periodic notification settings are a freshly resolved object and are not loaded from
            // any row.
            settings.PeriodicNotificationsSettings = IocManager.Instance.Resolve<IServicePackagePeriodicNotificationsSettings>();

            return settings;
        }

        /// <summary>
        /// Writes one default row per known setting name through GetServicePackageDefaultDb. The
        /// settings types are loaded before the null check, and a null settings object writes
        /// nothing. The three emergency rows are written only when emergency settings are present;
        /// the others are always written. Null values fall back to fixed strings:
        /// "UserPolicyDefault", "RulePolicyNoRules" and "0" for ActivityReportInterval, while
        /// PeriodicTestPeriod stays null.
        /// </summary>
        private void UpdateServicePackageDefaultSettingsToDb(HC_DBEntities ctx, ServicePackages servicePackageDb, IServicePackageDefaultSettings servicePackageDefaultSettings)
        {
            var now = _dateTimeProvider.Get(DateTimeProviderTypeEnum.UTC).Value;
            var allSettingsTypes = ctx.ServicePackageSettingsTypes.ToList();

            if (servicePackageDefaultSettings == null)
                return;

            if (servicePackageDefaultSettings.DefaultEmergencyCallSettings != null)
            {                
                // Booleans are stored as "1" or "0", so EnableCall true becomes "1". The getter
                // also turns "1" back into true.
                ctx.ServicePackageDefaults.AddOrUpdate(
                    GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "EnableCall", SetServicePackageDefaultSettings(servicePackageDefaultSettings.DefaultEmergencyCallSettings.EnableCall, bool.FalseString)));
                ctx.ServicePackageDefaults.AddOrUpdate(
                    GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "EmergencyPhoneNumber", SetServicePackageDefaultSettings<string>(servicePackageDefaultSettings.DefaultEmergencyCallSettings.EmergencyPhoneNumber, null)));
                ctx.ServicePackageDefaults.AddOrUpdate(
                    GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "AllowEmergencyPhoneModifications", SetServicePackageDefaultSettings(servicePackageDefaultSettings.DefaultEmergencyCallSettings.AllowEmergencyPhoneModifications, bool.FalseString)));
            }
            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "NotificationAddApplicationLink", SetServicePackageDefaultSettings(servicePackageDefaultSettings.NotificationAddApplicationLink, bool.FalseString)));
            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "NotificationAddLocationDetails", SetServicePackageDefaultSettings(servicePackageDefaultSettings.NotificationAddLocationDetails, bool.FalseString)));
            // SupportActivityOfDailyLiving is always written as "0", whatever the input holds.
            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "SupportActivityOfDailyLiving", SetServicePackageDefaultSettings(false, bool.FalseString)));
            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "PeriodicTestPeriod", SetServicePackageDefaultSettings(servicePackageDefaultSettings.PeriodicTestPeriodDefault, null)));
            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "ActivityReportInterval", SetServicePackageDefaultSettings(servicePackageDefaultSettings.ActivityReportIntervalDefault, "0")));
            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "UserPolicyId", SetServicePackageDefaultSettings(servicePackageDefaultSettings.UserPolicyId , "UserPolicyDefault")));

            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "ActivityReportInterval", SetServicePackageDefaultSettings(servicePackageDefaultSettings.ActivityReportIntervalDefault, "0")));
            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "PeriodicTestPeriod", SetServicePackageDefaultSettings(servicePackageDefaultSettings.PeriodicTestPeriodDefault, null)));

            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "RulesPolicyId", SetServicePackageDefaultSettings(servicePackageDefaultSettings.RulesPolicyId, "RulePolicyNoRules")));

            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "OfflineThreshold", SetServicePackageDefaultSettings(servicePackageDefaultSettings.OfflineThreshold, "360")));

            // A null Affiliated value is stored as an empty string, which the getter turns back
            // into null because it treats empty values as missing.
            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "Affiliated", SetServicePackageDefaultSettings(servicePackageDefaultSettings.Affiliated, string.Empty)));

            ctx.ServicePackageDefaults.AddOrUpdate(
                GetServicePackageDefaultDb(allSettingsTypes, servicePackageDb, now, "MonitoringStation", SetServicePackageDefaultSettings(servicePackageDefaultSettings.MonitoringStation, string.Empty)));
        }

        /// <summary>
        /// Finds the package's existing default row by case-insensitive type name, or creates one
        /// bound to the matching settings type and the package. First throws if no settings type
        /// has that name. Both paths overwrite Value and UpdatedUtc; CreatedUtc is set only on
        /// creation.
        /// </summary>
        private ServicePackageDefaults GetServicePackageDefaultDb(List<ServicePackageSettingsTypes> allSettingsTypes, ServicePackages servicePackageDb, DateTime nowUtc, string key, string value)
        {
            var settingsDefaultDb = servicePackageDb.ServicePackageDefaults?.FirstOrDefault(o => o.ServicePackageSettingsTypes != null && o.ServicePackageSettingsTypes.Name.Equals(key, StringComparison.InvariantCultureIgnoreCase));
            if (settingsDefaultDb == null)
                settingsDefaultDb = new ServicePackageDefaults
                {
                    ServicePackageSettingsTypes = allSettingsTypes.First(o => o.Name.Equals(key, StringComparison.InvariantCultureIgnoreCase)),
                    CreatedUtc = nowUtc,
                    ServicePackage = servicePackageDb
                };
            settingsDefaultDb.UpdatedUtc = nowUtc;
            settingsDefaultDb.Value = value;

            return settingsDefaultDb;
        }

        /// <summary>
        /// Turns a stored string into T. A null row or an empty value returns defaultValue. For
        /// bool, "1" and "0" are mapped first, and other text such as "True" falls through to
        /// Convert.ChangeType.
        /// </summary>
        private T GetServicePackageDefaultSettings<T>(ServicePackageDefaults data, T defaultValue = default(T))
        {
            if (data == null || string.IsNullOrEmpty(data.Value))
                return defaultValue;

            if (typeof(T) == typeof(bool))
            {
                if (data.Value == "1")
                    return (T)Convert.ChangeType(bool.TrueString, typeof(T));
                if (data.Value == "0")
                    return (T)Convert.ChangeType(bool.FalseString, typeof(T));
            }

            // Convert.ChangeType cannot target Nullable<T>, so the underlying type is used. For T
            // = int? and a value of "30", it converts to int 30 and the cast wraps it back into
            // int?. Non-numeric text throws FormatException.
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

            return (T)Convert.ChangeType(data.Value, type);
        }

        /// <summary>
        /// Turns a value into its stored string. A bool is written as "1" or "0" by round-tripping
        /// it through ToString and bool.Parse, so defaultValue is never used for bools. A null
        /// value returns defaultValue; anything else uses ToString.
        /// </summary>
        private string SetServicePackageDefaultSettings<T>(T value, string defaultValue)
        {
            if (typeof(T) == typeof(bool))
            {
                if (!bool.Parse(value.ToString()))
                    return "0";
                return "1";
            }

            if (value == null)
                return defaultValue;

            return value.ToString();
        }

        /// <summary>
        /// Moves an account to another package in one SaveChanges. It throws DBEntityNotFound for
        /// an unknown account, adds a history row holding the account's prior values, removes all
        /// of its existing per-account settings and adds one row per additional-feature entry.
        /// </summary>
        public void SetServicePackage(string account, IVendorServicePackageIdentifier servicePackageIdentifier, IVendorServicePackageAdditionalFeatures additionalFeatures)
        {
            using (var ctx = new HC_DBEntities())
            {
                //Get the AccountEntity
                var accountDb = ctx.Accounts.FirstOrDefault(o => o.AccountNumber == account);
                if (accountDb == null)
                    throw new BaseServerException
                    {
                        Response = ResponseCode.DBEntityNotFound,
                        AdditionalDetails = $"Account no. {account}"
                    };

                // The target package is read through GetPackages, which opens its own context, so
                // only its Id is used here.
                var newData = GetPackages(servicePackageIdentifier.VendorId).GetByPackageCode(servicePackageIdentifier.PackageCode);

                // The timestamp comes from the states manager's database time, not the injected
                // date-time provider.
                var nowUTC = IocManager.Instance.Resolve<IStatesDataManager>().GetDbTime();

                //Update AccountHistoryEntity
                ctx.AccountHistory.Add(new AccountHistory
                {
                    AccountNumber = accountDb.AccountNumber,
                    VendorId = accountDb.VendorId,
                    Status = accountDb.Status,
                    ServicePackageId = accountDb.ServicePackageId,
                    HasPets = accountDb.HasPets,
                    Notes = accountDb.Notes,
                    ServiceProviderAccountNumber = accountDb.ServiceProviderAccountNumber,

                    CreatedUtc = accountDb.CreatedUtc,
                    UpdatedUtc = accountDb.UpdatedUtc
                });

                //Remove all existing AccountSettingDefaultEntity
                ctx.ServicePackageSettings.RemoveRange(accountDb.ServicePackageSettings);

                //Update AccountEntity
                accountDb.ServicePackageId = newData.Id;
                // The history row above copied the old ServicePackageId and UpdatedUtc before
                // these lines overwrite them. Reordering would record the new values as history.
                accountDb.UpdatedUtc = nowUTC;

                // Loaded once so each feature key is resolved in memory rather than by one query
                // per key.
                var servicePackageSettingsTypes = ctx.ServicePackageSettingsGroupTypes.ToList();

                // Every entry in the features collection becomes one settings row for this account
                // and the new package.
                foreach (var featuresParameterDto in additionalFeatures.ToAdditionalFeaturesParameterDtoCollection())
                {
                    // The key is matched case-insensitively against the loaded names. First throws
                    // when a key has no matching row, which aborts the call before anything is
                    // saved.
                    var servicePackageSettingType = servicePackageSettingsTypes.First(o => o.Name.Equals(featuresParameterDto.Key, StringComparison.InvariantCultureIgnoreCase)).Id;

                    //Add account AccountSettingDefaultEntity
                    var accountSettingDefaultDbModel = new ServicePackageSettings
                    {
                        ServicePackageId = newData.Id,
                        SettingTypeId = servicePackageSettingType,
                        Value = featuresParameterDto.Value,
                        AccountId = accountDb.Id,

                        CreatedUtc = nowUTC,
                        UpdatedUtc = nowUTC
                    };
                    // Added with explicit foreign-key Ids rather than navigation references.
                    ctx.ServicePackageSettings.Add(accountSettingDefaultDbModel);
                }

                // The account is already tracked from the query above; its changed fields are
                // saved by the SaveChanges below.
                ctx.Accounts.AddOrUpdate(accountDb);

                // The single save commits the history row, the removals, the new settings and the
                // account change together.
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Joins accounts to their per-account settings rows on the account Id and keeps the rows
        /// for this account number. An unknown number or an account with no settings gives an empty
        /// list.
        /// </summary>
        public IVendorServicePackageWithAdditionalFeatures GetServicePackageWithAdditionalFeaturesForAccountByAccountIdentifier(string accountNumber)
        {
            using (var ctx = new HC_DBEntities())
            {
                var accountSettingDefaultDbModel = ctx.Accounts
                    .Join(ctx.ServicePackageSettings, acc => acc.Id, sps => sps.AccountId, (acc, sps) => new { acc, sps })
                    .Where(h => h.acc.AccountNumber == accountNumber).Select(h => h.sps).ToList();

                return GetServicePackageWithAdditionalFeatures(accountSettingDefaultDbModel);
            }
        }

        /// <summary>
        /// With no settings rows, it returns the resolved package unfilled and without
        /// AdditionalFeatures. Otherwise it fills the package fields from the first row's package.
        /// This relies on all rows sharing one package, as SetServicePackage writes them.
        /// </summary>
        private IVendorServicePackageWithAdditionalFeatures GetServicePackageWithAdditionalFeatures(List<ServicePackageSettings> servicePackageSettingsDbList)
        {
            var package = IocManager.Instance.Resolve<IVendorServicePackageWithAdditionalFeatures>();

            if (servicePackageSettingsDbList.Any())
            {
                FillPackageFromPackageDb(servicePackageSettingsDbList.First().ServicePackages, package);

                var parametersDtoCollection = new VendorServicePackageAdditionalFeaturesParameterDtoCollection();

                foreach (var setting in servicePackageSettingsDbList)
                    parametersDtoCollection.Add(new VendorServicePackageAdditionalFeaturesParameterDto(setting.ServicePackageSettingsTypes.Name, setting.Value));

                // The features object is resolved by the package's EntityClassIdentifier, so its
                // concrete type depends on the package. It then loads from the name/value pairs.
                var settings = IocManager.Instance.Resolve<IVendorServicePackageAdditionalFeatures>(package.EntityClassIdentifier);
                settings.LoadFrom(parametersDtoCollection);

                package.AdditionalFeatures = settings;
            }

            return package;
        }
    }
}
