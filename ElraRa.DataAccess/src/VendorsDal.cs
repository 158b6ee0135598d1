/*
 * Reads and writes vendors, their account statuses, localized names and key/value settings,
 * opening a new HC_DBEntities context inside each public call. Vendor and settings objects come
 * from IocManager and are then filled from database rows. FillVendorFromDb copies a vendor row and
 * its related rows. FillVendorSettings merges the shared rows stored under VendorId 0 with a
 * vendor's own rows, and the vendor's own value wins. Lookups by account string first turn it into
 * a vendor id with GetVendorIdByAccountId. Each write method calls SaveChanges once at the end,
 * and AddOrUpdateVendor rereads the vendor through the same context before returning it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Logging;
using VendorSettings = ElraRa.DataAccess.ADLDbModel.VendorSettings;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.ServicePackages;

namespace ElraRa.DataAccess;

public partial class VendorsDal : IVendorsDal
{
    /// <summary>
    /// Supplies the one timestamp that GetVendorSettingsDb writes into every settings row it
    /// builds.
    /// </summary>
    private readonly IDateTimeProvider _dateTimeProvider;
    /// <summary>
    /// Equals the literal 0 that GetVendorSettings uses for the shared default settings rows.
    /// GetVendorIdByPanelId also returns 0 when no vendor is found.
    /// </summary>
    public const int DefaultVendorId = 0;

    /// <summary>
    /// Used only by FillVendorSettings, to warn about setting names in the database that the enum
    /// does not define.
    /// </summary>
    private readonly Logger _logger = new(typeof(VendorsDal),
        ElraRaLogicalUnit.Server);

    public VendorsDal(IDateTimeProvider dateTimeProvider) => _dateTimeProvider = dateTimeProvider;

    /// <summary>
    /// Any becomes an existence query, so no vendor row is loaded.
    /// </summary>
    public bool IsVendorExist(int vendorId)
    {
        using (var ctx = new HC_DBEntities())
        {
            return ctx.VendorTbl.Any(o => o.VendorId == vendorId);
        }
    }

    /// <summary>
    /// Checks two sources in order. A user with a RoleId 1 group link gets the vendors of all such
    /// groups. Otherwise a CMS user with that id gets a one-element array. Otherwise the result is
    /// empty. An id found in both tables is resolved through the groups only.
    /// </summary>
    public int[] GetVendorsForAdmin(int userId)
    {
        using (var ctx = new HC_DBEntities())
        {
            var user = ctx.Users.FirstOrDefault(u => u.Id == userId && u.UserRoleVendorGroups.Any(o => o.RoleId == 1));
            if (user != null)
            {
                // No Distinct is applied, so a vendor in two matching groups appears twice. A
                // membership row with a null VendorId makes .Value throw
                // InvalidOperationException.
                return user.UserRoleVendorGroups.Where(o => o.RoleId == 1)
                    .SelectMany(o => o.VendorGroup.VendorVendorGroups.Select(z => z.VendorId.Value)).ToArray();
            }

            // This fallback is reached only when the user has no RoleId 1 group link.
            var cmsUser = ctx.CmsUserTbl.FirstOrDefault(o => o.CmsUserId == userId);
            if (cmsUser != null)
            {
                return new[]
                {
                    cmsUser.VendorId
                };
            }

            // Returns an empty array rather than null, so callers can enumerate the result without
            // a null check.
            return new int[0];
        }
    }

    /// <summary>
    /// First throws InvalidOperationException when the id is not a CMS user.
    /// GetVendorSettingsByUserId passes that exception on.
    /// </summary>
    public int GetVendorIdByUserId(int userId)
    {
        using (var ctx = new HC_DBEntities())
        {
            return ctx.CmsUserTbl.First(u => u.CmsUserId == userId).VendorId;
        }
    }

    /// <summary>
    /// Joins the panel-to-user link table to CMS users and takes the first vendor id. With no
    /// ordering, a panel linked to users of different vendors yields whichever row comes back
    /// first. With no match the result is 0, the same value as DefaultVendorId.
    /// </summary>
    public int GetVendorIdByPanelId(int panelId)
    {
        using (var ctx = new HC_DBEntities())
        {
            return (from cpUser in ctx.CpUsrTbl
                    join user in ctx.CmsUserTbl on cpUser.iUsrId equals user.CmsUserId
                    where cpUser.iCpId == panelId
                    select user.VendorId)
                .FirstOrDefault();
        }
    }


    /// <summary>
    /// Uses the default throwOnException of true, so an account that maps to no vendor row ends in
    /// ServicePackageValidationException.
    /// </summary>
    public IVendor GetVendor(string account)
    {
        var accountId = GetVendorIdByAccountId(account);
        return GetVendor(accountId);
    }

    /// <summary>
    /// When throwOnException is false, a missing vendor gives null instead of an exception.
    /// </summary>
    public IVendor GetVendor(int vendorId, bool throwOnException = true)
    {
        using (var ctx = new HC_DBEntities())
        {
            return GetVendor(ctx, vendorId, throwOnException);
        }
    }
    /// <summary>
    /// The shared worker for both public lookups and for AddOrUpdateVendor, which passes its own
    /// context so the just-saved rows are read back. The IVendor instance is resolved before the
    /// lookup and is dropped if no row is found.
    /// </summary>
    private IVendor GetVendor(HC_DBEntities ctx, int vendorId, bool throwOnException)
    {
        var ret = IocManager.Instance.Resolve<IVendor>();
        var vendor = ctx.VendorTbl.FirstOrDefault(o => o.VendorId == vendorId);
        if (vendor == null)
        {
            if (throwOnException)
            {
                // Callers get a typed response code, Vendor_Not_Found, rather than a bare
                // exception.
                throw new ServicePackageValidationException
                {
                    Response = ResponseCode.Vendor_Not_Found
                };
            }
            else
            {
                return null;
            }
        }

        FillVendorFromDb(ret, vendor, ctx);
        return ret;
    }

    /// <summary>
    /// Copies the scalar columns first, because the account-status query that follows filters on
    /// vendor.VendorId. Account statuses come from a separate query on AccountStatusTypes by
    /// VendorId. Localized names come from the row's VendorNames collection, keyed by LanguageId.
    /// </summary>
    private void FillVendorFromDb(IVendor vendor, VendorTbl vendorObj, HC_DBEntities ctx)
    {
        vendor.VendorId = vendorObj.VendorId;
        vendor.VendorName = vendorObj.VendorName;
        vendor.VendorExternalId = vendorObj.VendorExternalId;
        vendor.PolicePhoneNumber = vendorObj.sPolicePhoneNum;
        // The query runs when the loop enumerates it. Each status becomes a fresh IAccountStatus
        // resolved from the container.
        var accountStatuses = ctx.AccountStatusTypes.Where(o => o.VendorId == vendor.VendorId);
        foreach (var accountStatus in accountStatuses)
        {
            var accountStatusInterface = IocManager.Instance.Resolve<IAccountStatus>();
            accountStatusInterface.VendorId = accountStatus.VendorId;
            accountStatusInterface.Description = accountStatus.Description;
            accountStatusInterface.Id = accountStatus.Id;
            accountStatusInterface.IsDefault = accountStatus.IsDefault;
            accountStatusInterface.DisplayName = accountStatus.DisplayName;
            accountStatusInterface.KeyId = accountStatus.KeyId;
            vendor.AccountStatuses.AddOrUpdate(accountStatusInterface);
        }
        
        foreach (var vendorName in vendorObj.VendorNames)
        {
            vendor.VendorNames.AddOrUpdate(vendorName.LanguageId, vendorName.VendorName);
        }
    }

    /// <summary>
    /// Unlike GetVendor(int), a missing vendor gives null here rather than an exception.
    /// </summary>
    public IVendor GetVendorByExternalId(string vendorExternalId)
    {
        using (var ctx = new HC_DBEntities())
        {
            // The comparison is case-insensitive under the server's collation.
            var vendorObj =
                ctx.VendorTbl.FirstOrDefault(o => o.VendorExternalId == vendorExternalId);
            if (vendorObj == null)
            {
                return null;
            }

            var vendor = IocManager.Instance.Resolve<IVendor>();
            FillVendorFromDb(vendor, vendorObj, ctx);

            return vendor;
        }
    }

    /// <summary>
    /// Loads the shared rows (VendorId 0) together with the vendor's own rows and marks each one
    /// with IsDefault. With a null vendorId only the shared rows match. Example: default
    /// PasswordPolicy "A" and vendor 7 PasswordPolicy "B" both come back, and
    /// FillVendorSettingValue later picks "B".
    /// </summary>
    public IVendorSettings GetVendorSettings(int? vendorId)
    {
        using (var ctx = new HC_DBEntities())
        {
            var vendorSettings =
                ctx.VendorSettings.Where(o => o.VendorId == 0 || (vendorId != null && o.VendorId == vendorId.Value))
                    .Select(o => new VendorSettingFromVendorSettingsTable
                    {
                        Name = o.VendorSettingsTypes.Name,
                        Value = o.Value,
                        IsDefault = o.VendorId == 0
                    }).ToList();
            // Only the IVendorSettings instance is resolved here. FillVendorSettings attaches its
            // sub-objects.
            var vendor = IocManager.Instance.Resolve<IVendorSettings>();
            FillVendorSettings(vendorSettings, vendor);

            return vendor;
        }
    }

    /// <summary>
    /// Throws when the user is not a CMS user, because GetVendorIdByUserId uses First.
    /// </summary>
    public IVendorSettings GetVendorSettingsByUserId(int userId)
    {
        var vendorId = GetVendorIdByUserId(userId);
        return GetVendorSettings(vendorId);
    }

    /// <summary>
    /// Link and version are read from the merged settings, so a vendor without its own EULA rows
    /// gets the shared default values.
    /// </summary>
    public IVendorEulaRecord GetVendorEula(int? vendorId)
    {
        var ret = IocManager.Instance.Resolve<IVendorEulaRecord>();
        var settings = GetVendorSettings(vendorId);
        ret.Link = settings.EulaFullLink;
        ret.Version = settings.EulaVersion;
        return ret;
    }

    /// <summary>
    /// The account string is mapped to a vendor id first, and then the usual default-plus-vendor
    /// merge applies.
    /// </summary>
    public IVendorSettings GetVendorSettingsByAccountNumber(string accountNumber)
    {
        var vendorId = GetVendorIdByAccountId(accountNumber);
        return GetVendorSettings(vendorId);
    }

    /// <summary>
    /// The vendor is matched by VendorId. When none matches, a new row is added, and the external
    /// id is set only then, so an update never changes it. Account statuses are matched by Id and
    /// names by language; entries missing from the input are left in the database, not deleted.
    /// </summary>
    public IVendor AddOrUpdateVendor(IVendor vendor)
    {
        using (var ctx = new HC_DBEntities())
        {
            // The new entity is created without copying vendor.VendorId. The id returned by the
            // final reload is whatever the entity holds after SaveChanges.
            var vendorObj = ctx.VendorTbl.FirstOrDefault(o => o.VendorId == vendor.VendorId);
            if (vendorObj == null)
                vendorObj = ctx.VendorTbl.Add(new VendorTbl
                {
                    VendorExternalId = vendor.VendorExternalId
                }).Entity;
            vendorObj.VendorName = vendor.VendorName;
            vendorObj.sPolicePhoneNum = vendor.PolicePhoneNumber;

            foreach (var vendorAccountStatus in vendor.AccountStatuses)
            {
                // Statuses are matched by Id within this vendor's collection. KeyId is set only
                // when a status is created, so KeyId never changes on an existing status, while
                // Description, DisplayName and IsDefault are overwritten every time.
                var vendorAccountStatusDb = vendorObj.AccountStatusTypes.FirstOrDefault(o => o.Id == vendorAccountStatus.Id);
                if (vendorAccountStatusDb == null)
                {
                    vendorAccountStatusDb = new AccountStatusTypes()
                    {
                        VendorTbl = vendorObj,
                        KeyId =  vendorAccountStatus.KeyId
                    };
                    vendorObj.AccountStatusTypes.Add(vendorAccountStatusDb);
                }

                vendorAccountStatusDb.Description = vendorAccountStatus.Description;
                vendorAccountStatusDb.DisplayName = vendorAccountStatus.DisplayName;
                vendorAccountStatusDb.IsDefault = vendorAccountStatus.IsDefault;
                ctx.AccountStatusTypes.AddOrUpdate(vendorAccountStatusDb);
            }

            foreach (var vendorName in vendor.VendorNames)
            {
                // Names are matched by LanguageId. An existing name has only its text replaced.
                var vendorNameDb = vendorObj.VendorNames.FirstOrDefault(o => o.LanguageId == vendorName.Key);
                if (vendorNameDb == null)
                {
                    vendorNameDb = new VendorNames()
                    {
                        VendorTbl = vendorObj,
                        LanguageId = vendorName.Key
                    };
                    vendorObj.VendorNames.Add(vendorNameDb);
                }

                vendorNameDb.VendorName = vendorName.Value;
                ctx.VendorNames.AddOrUpdate(vendorNameDb);
            }
            // One SaveChanges commits the vendor row, its statuses and its names together. If it
            // fails, none of the in-memory changes from this call are saved.
            ctx.SaveChanges();

            // throwOnException is false, so a failed reload yields null rather than an exception.
            return GetVendor(ctx, vendorObj.VendorId, false);
        }
    }

    /// <summary>
    /// A setting the vendor already has a row for is updated in that row, keeping its creation
    /// time; a new one is inserted.
    /// </summary>
    public void AddOrUpdateVendorSettings(IVendorSettings vendorSettings, int vendorId)
    {
        // Loads all setting types into memory once and builds three rows: default language,
        // password policy and panel time-zone interval. It then inserts or updates each one by
        // vendor and setting type. All other properties of vendorSettings are not written. Passing
        // vendorId 0 changes the shared defaults that every vendor reads.
        using (var ctx = new HC_DBEntities())
        {
            var settingsTypesDb = ctx.VendorSettingsTypes.ToList();
            var vendorSettingsDb = GetVendorSettingsDb(vendorSettings, vendorId, settingsTypesDb);
            foreach (var vendorSettingDb in vendorSettingsDb)
            {
                // When a row already exists, the newly built entity is discarded and only its
                // Value and UpdatedUtc are copied across.
                var existing = ctx.VendorSettings.FirstOrDefault(o => o.VendorId == vendorId && o.SettingTypeId == vendorSettingDb.VendorSettingsTypes.Id);
                if (existing == null)
                    ctx.VendorSettings.Add(vendorSettingDb);
                else
                    (existing.Value, existing.UpdatedUtc) = (vendorSettingDb.Value, vendorSettingDb.UpdatedUtc);
            }
            ctx.SaveChanges();
        }
    }

    /// <summary>
    /// All three rows share one timestamp, so CreatedUtc equals UpdatedUtc on new rows. Types are
    /// matched by exact, case-sensitive enum name against the in-memory list. First throws if any
    /// of the three type rows is missing.
    /// </summary>
    private List<VendorSettings> GetVendorSettingsDb(IVendorSettings vendorSettings, int vendorId,
        List<VendorSettingsTypes> settingsTypesDb)
    {
        var now = _dateTimeProvider.Get(DateTimeProviderTypeEnum.EntityFramework).Value;
        var ret = new List<VendorSettings>();

        var vendorSetting = new VendorSettings
        {
            VendorId = vendorId,
            CreatedUtc = now,
            UpdatedUtc = now,
            Value = vendorSettings.DefualtLanguageId.ToString(),
            VendorSettingsTypes = settingsTypesDb.First(o => o.Name == VendorSettingTypes.DefualtLanguageId.ToString())
        };

        var vendorSettingPass = new VendorSettings
        {
            VendorId = vendorId,
            CreatedUtc = now,
            UpdatedUtc = now,
            Value = vendorSettings.PasswordPolicy,
            VendorSettingsTypes = settingsTypesDb.First(o => o.Name == VendorSettingTypes.PasswordPolicy.ToString())
        };

        var vendorSetting2 = new VendorSettings
        {
            VendorId = vendorId,
            CreatedUtc = now,
            UpdatedUtc = now,
            Value = vendorSettings.PanelTimeZoneChangeInterval.ToString(),
            VendorSettingsTypes = settingsTypesDb.First(o => o.Name == VendorSettingTypes.PanelTimeZoneChangeInterval.ToString())
        };

        ret.Add(vendorSetting);
        ret.Add(vendorSettingPass);
        ret.Add(vendorSetting2);
        return ret;
    }

    /// <summary>
    /// Returns null both for an unknown vendor and for a blank number. Otherwise it returns the
    /// trimmed value, for example " 555 0100 " becomes "555 0100".
    /// </summary>
    public string GetPolicePhoneNumber(int vendorId)
    {
        using (var ctx = new HC_DBEntities())
        {
            var vendorObj = ctx.VendorTbl.FirstOrDefault(o => o.VendorId == vendorId);
            if (vendorObj == null)
            {
                return null;
            }
            return !string.IsNullOrWhiteSpace(vendorObj.sPolicePhoneNum) ? vendorObj.sPolicePhoneNum.Trim() : null;
        }
    }

    /// <summary>
    /// The five sub-settings objects are always created before any rows are read, so they are
    /// non-null even when no rows exist. A setting with no row keeps whatever value the resolved
    /// instance starts with. Any malformed value stops the whole load with a parse exception.
    /// </summary>
    private void FillVendorSettings(List<VendorSettingFromVendorSettingsTable> vendorSettings, IVendorSettings vendor)
    {
        vendor.TwilioSettings = IocManager.Instance.Resolve<ITwilioSettings>();
        vendor.PhoneRegistrationSettings = IocManager.Instance.Resolve<IPhoneRegistrationSettings>();
        vendor.NotificationsSettings = IocManager.Instance.Resolve<IVendorSettingsNotificationsSettings>();
        vendor.AffiliatedSettings = IocManager.Instance.Resolve<IAffiliatedSettings>();
        vendor.NotificationMonitoringSettings = IocManager.Instance.Resolve<INotificationMonitoringSettings>();

        // Enum.IsDefined compares names case-sensitively, so a row named in a different case is
        // logged and skipped, even though Enum.Parse below ignores case.
        var undefinedValues = vendorSettings.Select(o => o.Name).Where(o => !Enum.IsDefined(typeof(VendorSettingTypes), o)).Distinct().ToList();
        if (undefinedValues.Any())
        {
            var msg = $"Vendor settings values defined in DB without correlating values in enum. Values will be skipped: {string.Join(", ", undefinedValues)}";
            _logger.Warn(nameof(FillVendorSettings), msg);
        }
       
        // Distinct over setting types means each property is assigned once, even when both a
        // default row and a vendor row exist. FillVendorSettingValue decides which of the two
        // wins.
        foreach (var type in vendorSettings.Where(n=> !undefinedValues.Contains(n.Name)).Select(o => (VendorSettingTypes)Enum.Parse(typeof(VendorSettingTypes), o.Name, true)).Distinct())
        {
            switch (type)
            {
                case VendorSettingTypes.PasswordPolicy:
                    vendor.PasswordPolicy = FillVendorSettingValue(VendorSettingTypes.PasswordPolicy, vendorSettings);
                    break;
                case VendorSettingTypes.ServerUrl:
                    vendor.ServerUrl = FillVendorSettingValue(VendorSettingTypes.ServerUrl, vendorSettings);
                    break;
                case VendorSettingTypes.ResetPasswordLink:
                    vendor.ResetPasswordLink = FillVendorSettingValue(VendorSettingTypes.ResetPasswordLink, vendorSettings);
                    break;
                case VendorSettingTypes.EulaLink:
                    vendor.EulaLink = FillVendorSettingValue(VendorSettingTypes.EulaLink, vendorSettings);
                    break;
                case VendorSettingTypes.EulaVersion:
                    vendor.EulaVersion = FillVendorSettingValue(VendorSettingTypes.EulaVersion, vendorSettings);
                    break;
                case VendorSettingTypes.EulaUpdateDate:
                    vendor.EulaUpdateDate = FillVendorSettingValue(VendorSettingTypes.EulaUpdateDate, vendorSettings);
                    break;
                case VendorSettingTypes.TwilioTokenExpirationInMinutes:
                    // int.Parse throws FormatException on a non-numeric value. The same applies to
                    // every int.Parse case below.
                    vendor.TwilioSettings.TwilioTokenExpirationInMinutes = int.Parse(FillVendorSettingValue(VendorSettingTypes.TwilioTokenExpirationInMinutes, vendorSettings));
                    break;
                case VendorSettingTypes.TwilioAccountSid:
                    vendor.TwilioSettings.TwilioAccountSid = FillVendorSettingValue(VendorSettingTypes.TwilioAccountSid, vendorSettings);
                    break;
                case VendorSettingTypes.TwilioApplicationSid:
                    vendor.TwilioSettings.TwilioApplicationSid = FillVendorSettingValue(VendorSettingTypes.TwilioApplicationSid, vendorSettings);
                    break;
                case VendorSettingTypes.TwilioStatusCallback:
                    vendor.TwilioSettings.TwilioStatusCallback = FillVendorSettingValue(VendorSettingTypes.TwilioStatusCallback, vendorSettings);
                    break;
                case VendorSettingTypes.TwilioCallbackEventStatusOptions:
                    // The list is replaced, not appended to. A stored value "A,B" gives two
                    // entries in that order. Each name must match the enum exactly, and an empty
                    // value splits into one empty string, which makes Enum.Parse throw.
                    vendor.TwilioSettings.CallbackEventStatusOptionsList = new List<CallbackEventStatusOptions>();
                    var statuses = FillVendorSettingValue(VendorSettingTypes.TwilioCallbackEventStatusOptions, vendorSettings).Split(',').ToList();
                    foreach (var s in statuses)
                    {
                        vendor.TwilioSettings.CallbackEventStatusOptionsList.Add((CallbackEventStatusOptions)Enum.Parse(typeof(CallbackEventStatusOptions), s));
                    }

                    break;
                case VendorSettingTypes.TwilioPinCodeExpireInMinutes:
                    vendor.PhoneRegistrationSettings.PinCodeExpireInMinutes = int.Parse(FillVendorSettingValue(VendorSettingTypes.TwilioPinCodeExpireInMinutes, vendorSettings));
                    break;
                case VendorSettingTypes.TwilioPinCodeLength:
                    vendor.PhoneRegistrationSettings.PinCodeLength = int.Parse(FillVendorSettingValue(VendorSettingTypes.TwilioPinCodeLength, vendorSettings));
                    break;
                case VendorSettingTypes.TwilioMaxRetryCounter:
                    vendor.PhoneRegistrationSettings.MaxRetryCount = int.Parse(FillVendorSettingValue(VendorSettingTypes.TwilioMaxRetryCounter, vendorSettings));
                    break;
                case VendorSettingTypes.TwilioIntervalMinutesForResetCounter:
                    vendor.PhoneRegistrationSettings.IntervalMinutesForResetCounter = int.Parse(FillVendorSettingValue(VendorSettingTypes.TwilioIntervalMinutesForResetCounter, vendorSettings));
                    break;
                case VendorSettingTypes.TwilioPinCodeMaximumRetriesAllowed:
                    vendor.PhoneRegistrationSettings.PinCodeMaximumRetriesAllowed = int.Parse(FillVendorSettingValue(VendorSettingTypes.TwilioPinCodeMaximumRetriesAllowed, vendorSettings));
                    break;
                case VendorSettingTypes.TwilioMinimumIntervalInMinutesBetweenRetries:
                    vendor.PhoneRegistrationSettings.MinimumIntervalInMinutesBetweenRetries = int.Parse(FillVendorSettingValue(VendorSettingTypes.TwilioMinimumIntervalInMinutesBetweenRetries, vendorSettings));
                    break;
                case VendorSettingTypes.TwilioTempTokenExpirationMinutes:
                    vendor.PhoneRegistrationSettings.TempTokenExpirationMinutes = int.Parse(FillVendorSettingValue(VendorSettingTypes.TwilioTempTokenExpirationMinutes, vendorSettings));
                    break;
                case VendorSettingTypes.DefualtLanguageId:
                    // Reads back the value that GetVendorSettingsDb stores with ToString.
                    vendor.DefualtLanguageId = int.Parse(FillVendorSettingValue(VendorSettingTypes.DefualtLanguageId, vendorSettings));
                    break;
                case VendorSettingTypes.GetNotificationsQuantity:
                    vendor.NotificationsSettings.GetNotificationsQuantity = int.Parse(FillVendorSettingValue(VendorSettingTypes.GetNotificationsQuantity, vendorSettings));
                    break;

                case VendorSettingTypes.MonitoringStationPendingStatus:
                    vendor.MonitoringStationPendingStatus = FillVendorSettingValue(VendorSettingTypes.MonitoringStationPendingStatus, vendorSettings);
                    break;

               case VendorSettingTypes.AffiliatedDefaultAccountAddress:
                   vendor.AffiliatedSettings.AffiliatedDefaultAccountAddress = FillVendorSettingValue(VendorSettingTypes.AffiliatedDefaultAccountAddress, vendorSettings);
                    break;

               case VendorSettingTypes.AffiliatedDefaultAccountCity:
                   vendor.AffiliatedSettings.AffiliatedDefaultAccountCity = FillVendorSettingValue(VendorSettingTypes.AffiliatedDefaultAccountCity, vendorSettings);
                   break;

               case VendorSettingTypes.AffiliatedDefaultAccountState:
                   vendor.AffiliatedSettings.AffiliatedDefaultAccountState = FillVendorSettingValue(VendorSettingTypes.AffiliatedDefaultAccountState, vendorSettings);
                   break;

               case VendorSettingTypes.AffiliatedDefaultAccountZip:
                   vendor.AffiliatedSettings.AffiliatedDefaultAccountZip = FillVendorSettingValue(VendorSettingTypes.AffiliatedDefaultAccountZip, vendorSettings);
                   break;

                case VendorSettingTypes.AffiliatedDefaultAccountTemplate:
                    vendor.AffiliatedSettings.AffiliatedDefaultAccountTemplate = FillVendorSettingValue(VendorSettingTypes.AffiliatedDefaultAccountTemplate, vendorSettings);
                    break;

                case VendorSettingTypes.AffiliatedSupportAccountRemove:
                    // bool.Parse accepts "true" or "false" in any letter case. A value such as "1"
                    // throws FormatException.
                    vendor.AffiliatedSettings.AffiliatedSupportAccountRemove = bool.Parse(FillVendorSettingValue(VendorSettingTypes.AffiliatedSupportAccountRemove, vendorSettings));
                    break;
                case VendorSettingTypes.PanelTimeZoneChangeInterval:
                    // Reads back the third value that AddOrUpdateVendorSettings writes.
                    vendor.PanelTimeZoneChangeInterval = int.Parse(FillVendorSettingValue(VendorSettingTypes.PanelTimeZoneChangeInterval, vendorSettings));
                    break;

               case VendorSettingTypes.NotificationMonitoringSendMailTo:
                   vendor.NotificationMonitoringSettings.NotificationMonitoringSendMailTo = FillVendorSettingValue(VendorSettingTypes.NotificationMonitoringSendMailTo, vendorSettings);
                   break;

               case VendorSettingTypes.NotificationMonitoringMailBodyTemplate:
                   vendor.NotificationMonitoringSettings.NotificationMonitoringMailBodyTemplate = FillVendorSettingValue(VendorSettingTypes.NotificationMonitoringMailBodyTemplate, vendorSettings);
                   break;

               case VendorSettingTypes.NotificationMonitoringMailSubject:
                   vendor.NotificationMonitoringSettings.NotificationMonitoringMailSubject = FillVendorSettingValue(VendorSettingTypes.NotificationMonitoringMailSubject, vendorSettings);
                   break;

               case VendorSettingTypes.NotificationMonitoringMailSender:
                   vendor.NotificationMonitoringSettings.NotificationMonitoringMailSender = FillVendorSettingValue(VendorSettingTypes.NotificationMonitoringMailSender, vendorSettings);
                   break;

                case VendorSettingTypes.MaximumCommandTransmissionsPerPanelSession:
                    // Parsed as an int like the other numeric limits, so an empty stored value
                    // throws.
                    vendor.MaximumCommandTransmissionsPerPanelSession = int.Parse(FillVendorSettingValue(VendorSettingTypes.MaximumCommandTransmissionsPerPanelSession, vendorSettings));
                    break;

                case VendorSettingTypes.MaximumPanelSessionsPerCommand:
                    vendor.MaximumPanelSessionsPerCommand = int.Parse(FillVendorSettingValue(VendorSettingTypes.MaximumPanelSessionsPerCommand, vendorSettings));
                    break;
            }
        }
    }

    /// <summary>
    /// Sorting by IsDefault puts false (the vendor's own row) before true (the shared row), so the
    /// vendor's value wins. It is called only for names present in the list, so First does not
    /// throw. Example: rows ("B", false) and ("A", true) give "B".
    /// </summary>
    private string FillVendorSettingValue(VendorSettingTypes key, List<VendorSettingFromVendorSettingsTable> vendorSettings)
    {
        return vendorSettings.Where(o => o.Name == key.ToString()).OrderBy(o => o.IsDefault).First().Value;
    }
}
