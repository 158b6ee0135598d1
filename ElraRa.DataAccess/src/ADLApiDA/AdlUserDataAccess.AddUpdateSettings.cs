/*
 * Reads and writes ADL user records, and each public method opens and disposes its own
 * HC_DBEntities context. On the read side, the resident is found by account identifier or, failing
 * that, by panel id. The resident's own settings and the account users' settings, taken from a
 * stored procedure, are then merged into one list. On the write side, AddUser checks email
 * uniqueness and then creates either a resident or a non-resident. UpdateUser checks that the user
 * exists and that the user name and email are not held by another user before staging the row and
 * saving. Creating an administrator adds a ShareInfTbl alert-preferences row in a second context
 * after the user row is saved, and conflicts surface as BaseServerException with a ResponseCode.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Security;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
    {
        /// <summary>
        /// The result lists the resident first, when requested, followed by the account users. An
        /// unknown account or panel yields an empty list rather than null.
        /// </summary>
        public IList<UserSettings> GetUsersSettingsForAccount(string accountIdentifier, int panelId, IEnumerable<AdlUserRolesEnum> userTypes, IEnumerable<CareGiverType> careGiverTypes)
        {
            var usersSettings = new List<UserSettings>();

            // A null or empty filter means every AdlUserRolesEnum value, so both the Resident and
            // AccountUser branches below run.
            if (userTypes == null || !userTypes.Any())
            {
                userTypes = Enum.GetValues(typeof(AdlUserRolesEnum)).OfType<AdlUserRolesEnum>();
            }

            
            using (var phnxDbCntx = new HC_DBEntities())
            {
                // The account identifier takes precedence, and panelId is consulted only when no
                // resident matches the account.
                var resident = phnxDbCntx.GetResident(accountIdentifier) ?? phnxDbCntx.GetResident(panelId);

                //if an invalid account is provided no need to test other conditions; 
                //return no users
                if (resident == null)
                {
                    return usersSettings;
                }

                // load self user settings
                if (userTypes.Contains(AdlUserRolesEnum.Resident))
                {
                    var residentInformation = GetResidentUserSettings(phnxDbCntx, resident.CmsUser.CmsUserId);
                    usersSettings.Add(residentInformation);
                }

                var accountUsersInformation = new List<UserSettings>();

                // load account users settings:
                // either that or the users that care about them for whom they
                // should respond to alerts and receive reports
                if (userTypes.Contains(AdlUserRolesEnum.AccountUser))
                {
                    // The stored procedure is queried by accountIdentifier, not by the resident
                    // found above.
                    accountUsersInformation = GetAccountUsersSettingsForResident(phnxDbCntx, accountIdentifier).ToList();

                    // Union keeps first-seen order, so the resident entry stays first. Later
                    // entries that UserSettings' equality treats as duplicates of earlier ones are
                    // dropped.
                    usersSettings = new List<UserSettings>(usersSettings.Union(accountUsersInformation));
                }                
            }
            return usersSettings;
        }

        /// <summary>
        /// Returns null when the account has no resident or when the resident's settings come back
        /// null.
        /// </summary>
        public AlertPreferencesSettings GetResidentAlertSettings(string accountId)
        {
            using (var phnxDbCntx = new HC_DBEntities())
            {
                var resident = phnxDbCntx.GetResident(accountId);

                if (resident == null)
                {
                    return null;
                }

                return GetResidentUserSettings(phnxDbCntx, resident.CmsUser.CmsUserId)?.AlertPreferences;
            }
        }

        /// <summary>
        /// Selects enabled administrators of one vendor: SecurityLevelId equals 1, and a bDisable
        /// of null counts as enabled. The query is deferred, so callers must enumerate it before
        /// the context is disposed.
        /// </summary>
        private IEnumerable<ExtendedCmsUser> GetAdministrators(HC_DBEntities ctx, int vendorId)
        {
            return ctx.CmsUserTbl.Where(users => users.VendorId == vendorId && users.SecurityLevelId.HasValue && users.SecurityLevelId.Value == 1 && (users.bDisable == null || users.bDisable == false))
                                     .Select(users => new { users })
                                     .Select(u => new ExtendedCmsUser { CmsUser = u.users, CareGiverType = string.Empty });
        }

        /// <summary>
        /// Maps each row of the stored procedure result to a UserSettings. The integer feature
        /// flags become true only when equal to 1, so 0, 2 or any other value gives false. A null
        /// ControlPanelServicePackageId maps to package value 0, and a null SecurityLevelId makes
        /// the Role cast throw InvalidOperationException.
        /// </summary>
        private IEnumerable<UserSettings> GetAccountUsersSettingsForResident(HC_DBEntities ctx, string account)
        {
            var usrSettings = new List<UserSettings>();

            foreach (var u in StoredProcedureHelper.AlertsSettingsGetAlertPreferencesForUsersInAccount(account))
            {
                usrSettings.Add(new UserSettings
                {
                    UserId = u.ShareUserId,
                    Role = (AdlUserRolesEnum)u.SecurityLevelId!.Value,
                    PanelServicePackage = (PanelServicePackages)(u.ControlPanelServicePackageId ?? 0),
                    IsSmokeDetectorInstalled = u.isSmokeDetectorInstalled == 1,
                    IsWaterLeakageInstalled = u.isWaterLeakageInstalled == 1,
                    IsAnalyticsSupported = u.AnalyticSupported == 1,
                    IsExpressSupported = u.ExpressSupported == 1,
                    IsGasAlarmInstalled = u.isGasAlarmInstalled == 1,
                    AlertPreferences = new AlertPreferencesSettings
                    {
                        sos = u.bGetPanic,
                        abnormalActivity = u.bGetActvt,
                        smoke = u.bGetSmoke,
                        waterLeakage = u.bGetWtLkge,
                        possibleFall = u.bGetFall,
                        doorOpen = u.bGetDoor,
                        notAtHome = u.bGetNtAtHm,
                        presence = u.GetPresenceAlert,
                        excessiveActivity = u.GetExcessiveActivityAlert,
                        lowActivity = u.GetLowActivityAlert,
                        unexpectedEntryExit = u.GetUnexpectedEntryExit,
                        extremeTemperature = u.GetExtremeTemperature,
                        technical = u.bGetTech,
                        gas = u.GetGasAlert,
                    },
                    CommunicationMethods = new CommunicationMethodsSettings
                    {
                        sendReportsBySMS = u.DailyReportSMS,
                        sendReportsByEmail = u.DailyReportEmail,
                        sendAlertsBySMS = u.AlertNotificationSMS,
                        sendAlertsByEmail = u.AlertNotificationEmail,
                    }
                });
            }
            return usrSettings;
        }

        /// <summary>
        /// Throws when another user already holds the email. The message is the response code, a
        /// newline, then the email.
        /// </summary>
        private void VerifyUniqueEmail(IBaseAdlUser adlUser)
        {
            if (!VerifyUniqueEmail(adlUser.Email, adlUser.UserId))
            {
                var msg = $"{ResponseCode.EmailAlreadyExists}{Environment.NewLine}{adlUser.Email}";
                throw new BaseServerException(msg)
                {
                    Response = ResponseCode.EmailAlreadyExists,
                    AdditionalDetails = msg,
                };
            }
        }

        /// <summary>
        /// A null or empty email counts as unique without querying. The user's own row is excluded,
        /// so an update that keeps the same email passes. For example, with user 7 sending a@x
        /// while user 9 holds a@x, the result is false.
        /// </summary>
        public bool VerifyUniqueEmail(string email, int userId)
        {
            if (!string.IsNullOrEmpty(email))
            {
                using (var ctx = new HC_DBEntities())
                {
                    if (ctx.CmsUserTbl.FirstOrDefault(u => u.Email == email && u.CmsUserId != userId) != null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false, saving nothing, when the user does not exist. Uniqueness exceptions
        /// propagate before SaveChanges, so a rejected update writes nothing.
        /// </summary>
        public bool UpdateUser(IBaseAdlUser adlUser)
        {
            using (var ctx = new HC_DBEntities())
            {
                if (!UpdateCmsUser(adlUser, ctx))
                {
                    return false;
                }
                ctx.SaveChanges();
            }
            return true;
        }

        /// <summary>
        /// The checks run in order: existence, then user name for non-residents only, then email,
        /// and only then is the row staged. Nothing is saved here; the caller calls SaveChanges.
        /// </summary>
        private bool UpdateCmsUser(IBaseAdlUser adlUser, HC_DBEntities ctx)
        {
            if (GetCmsUser(adlUser.UserId, ctx) == null)
            {
                return false;
            }

            if (adlUser is INonResidentAdlUser nonRes)
            {
                // Another user with the same CmsUserName blocks the update. A resident skips this
                // check.
                if (ctx.CmsUserTbl.FirstOrDefault(usr => (usr.CmsUserId != nonRes.UserId)
                                                             && (usr.CmsUserName == nonRes.UserName)) != null)
                {
                    var msg = $"{ResponseCode.UserNameExists}{Environment.NewLine}UpdateUser failed!";
                    throw new BaseServerException(msg)
                    {
                        Response = ResponseCode.UserNameExists
                    };
                }
            }

            VerifyUniqueEmail(adlUser);
            var cmsUser = CreateCmsUserFromAdlUser(adlUser, ctx);
            ctx.CmsUserTbl.AddOrUpdate(cmsUser.CmsUser);
            return true;
        }

        /// <summary>
        /// The email is checked once, before either path, and both paths return true, so a false
        /// result never comes from here. Failures arrive as exceptions.
        /// </summary>
        public bool AddUser(IBaseAdlUser adlUser)
        {
            VerifyUniqueEmail(adlUser);

            if (adlUser.Role == AdlUserRolesEnum.Resident)
            {
                return CreateResident(adlUser);
            }
            return CreateNonResident(adlUser);
        }

        private bool CreateResident(IBaseAdlUser adlUser)
        {
            using (var ctx = new HC_DBEntities())
            {
                var cmsUser = CreateCmsUserFromAdlUser(adlUser, ctx);

                // Only a Resident role stages and saves the row here. With any other role nothing
                // is written, yet the method still returns true.
                if (adlUser.Role == AdlUserRolesEnum.Resident)
                {
                    if (cmsUser.CmsUser.CmsUserName == null)
                    {
                        // A resident without a user name gets GeneralId as its user name. A
                        // resident without a password gets a random one just below.
                        cmsUser.CmsUser.CmsUserName = cmsUser.CmsUser.GeneralId;
                    }
                    if (cmsUser.CmsUser.Password == null)
                    {
                        // A resident with no password gets a 32-character hex Guid encrypted by
                        // _tokenGenerator, so the stored value is never null.
                        cmsUser.CmsUser.Password = _tokenGenerator.EncryptPassword(Guid.NewGuid().ToString("N"));
                    }
                    ctx.CmsUserTbl.AddOrUpdate(cmsUser.CmsUser);
                    ctx.SaveChanges();
                }
            }
            return true;
        }

        /// <summary>
        /// The user row and its first password-history entry are saved by one SaveChanges. The
        /// history entry attaches through the CmsUserTbl navigation property rather than a copied
        /// id.
        /// </summary>
        private bool CreateNonResident(IBaseAdlUser adlUser)
        {
            using (var ctx = new HC_DBEntities())
            {
                var cmsUser = CreateCmsUserFromAdlUser(adlUser, ctx);
                ctx.CmsUserTbl.AddOrUpdate(cmsUser.CmsUser);

                var passwordHistory = new UserPasswordHistory
                {
                    RowId = System.Guid.NewGuid(),
                    Password = cmsUser.CmsUser.Password,
                    UpdateTime = _dateTimeProviderDataAccess.GetDbUtcTime(),
                    CmsUserTbl = cmsUser.CmsUser
                };
                // The history records the same Password value that was placed on the user row,
                // stamped with the database UTC time.
                ctx.UserPasswordHistory.Add(passwordHistory);
                ctx.SaveChanges();

                // This runs after SaveChanges so that CmsUserId is read from the saved entity. The
                // preferences use a separate context and save, so a failure there leaves the user
                // already saved.
                if (adlUser.Role == AdlUserRolesEnum.Administrator)
                {
                    AddAlertPreferencesForAdmin(cmsUser.CmsUser.CmsUserId);
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the administrator's self-share row, whose PatientId and ShareUserId are both the
        /// administrator's id. An existing row's flags are carried over; otherwise the admin
        /// defaults are used.
        /// </summary>
        private void AddAlertPreferencesForAdmin(int cmsUserId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var shareInf = ctx.ShareInfTbl.FirstOrDefault(o => o.PatientId == cmsUserId && o.ShareUserId == cmsUserId);
                var adminAlertPreferences = _alertPreferencesDefaultsDal.GetAdminDefaultAlertPreferences(cmsUserId);

                var admInfo = new ShareInfTbl()
                {
                    ShareUserId = cmsUserId,
                    PatientId = cmsUserId,
                };

                // Copying the existing flags into admInfo keeps the current choices when
                // AddOrUpdate writes admInfo over the matching row.
                if (shareInf != null)
                {
                    admInfo.bGetPanic = shareInf.bGetPanic;
                    admInfo.bGetActvt = shareInf.bGetActvt;
                    admInfo.bGetSmoke = shareInf.bGetSmoke;
                    admInfo.bGetWtLkge = shareInf.bGetWtLkge;
                    admInfo.bGetFall = shareInf.bGetFall;
                    admInfo.bGetDoor = shareInf.bGetDoor;
                    admInfo.bGetNtAtHm = shareInf.bGetNtAtHm;
                    admInfo.GetPresenceAlert = shareInf.GetPresenceAlert;
                    admInfo.GetExcessiveActivityAlert = shareInf.GetExcessiveActivityAlert;
                    admInfo.GetLowActivityAlert = shareInf.GetLowActivityAlert;
                    admInfo.GetUnexpectedEntryExit = shareInf.GetUnexpectedEntryExit;
                    admInfo.GetExtremeTemperature = shareInf.GetExtremeTemperature;
                    admInfo.bGetTech = shareInf.bGetTech;
                    admInfo.DailyReportSMS = shareInf.DailyReportSMS;
                    admInfo.DailyReportEmail = shareInf.DailyReportEmail;
                    admInfo.AlertNotificationSMS = shareInf.AlertNotificationSMS;
                    admInfo.AlertNotificationEmail = shareInf.AlertNotificationEmail;
                    admInfo.SendReportsBySMS = shareInf.SendReportsBySMS;
                    admInfo.SendReportsByEmail = shareInf.SendReportsByEmail;
                    admInfo.GetGasAlert = shareInf.GetGasAlert;
                }
                else
                {
                    admInfo.bGetPanic = adminAlertPreferences.AlertPreferences.sos;
                    admInfo.bGetActvt = adminAlertPreferences.AlertPreferences.abnormalActivity;
                    admInfo.bGetSmoke = adminAlertPreferences.AlertPreferences.smoke;
                    admInfo.bGetWtLkge = adminAlertPreferences.AlertPreferences.waterLeakage;
                    admInfo.bGetFall = adminAlertPreferences.AlertPreferences.possibleFall;
                    admInfo.bGetDoor = adminAlertPreferences.AlertPreferences.doorOpen;
                    admInfo.bGetNtAtHm = adminAlertPreferences.AlertPreferences.notAtHome;
                    admInfo.GetPresenceAlert = adminAlertPreferences.AlertPreferences.presence;
                    admInfo.GetExcessiveActivityAlert = adminAlertPreferences.AlertPreferences.excessiveActivity;
                    admInfo.GetLowActivityAlert = adminAlertPreferences.AlertPreferences.lowActivity;
                    admInfo.GetUnexpectedEntryExit = adminAlertPreferences.AlertPreferences.unexpectedEntryExit;
                    admInfo.GetExtremeTemperature = adminAlertPreferences.AlertPreferences.extremeTemperature;
                    admInfo.bGetTech = adminAlertPreferences.AlertPreferences.technical;
                    // DailyReportSMS and SendReportsBySMS both take sendReportsBySMS, and the
                    // email pair likewise shares sendReportsByEmail. This mirrors the copy branch,
                    // which carries both columns over.
                    admInfo.DailyReportSMS = adminAlertPreferences.CommunicationMethods.sendReportsBySMS;
                    admInfo.DailyReportEmail = adminAlertPreferences.CommunicationMethods.sendReportsByEmail;
                    admInfo.AlertNotificationSMS = adminAlertPreferences.CommunicationMethods.sendAlertsBySMS;
                    admInfo.AlertNotificationEmail = adminAlertPreferences.CommunicationMethods.sendAlertsByEmail;
                    admInfo.SendReportsBySMS = adminAlertPreferences.CommunicationMethods.sendReportsBySMS;
                    admInfo.SendReportsByEmail = adminAlertPreferences.CommunicationMethods.sendReportsByEmail;
                    admInfo.GetGasAlert = adminAlertPreferences.AlertPreferences.gas;
                }

                // AddOrUpdate inserts or updates by the entity key, and this context's own
                // SaveChanges commits it independently of the user creation.
                ctx.ShareInfTbl.AddOrUpdate(admInfo);
                ctx.SaveChanges();
            }
        }
    }
}
