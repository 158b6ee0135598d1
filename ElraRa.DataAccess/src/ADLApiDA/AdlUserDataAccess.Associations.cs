/*
 * Links caregiver users to a resident's account and removes those links, records login attempts,
 * and stores and looks up password-reset tokens. AssociateUser is the core path: it finds the
 * caregiver, validates the request, resolves the resident by account or panel, and writes one
 * sharing row holding alert and report flags. AddAndAssociateUser creates the user first, then
 * calls AssociateUser, and deletes the new user again if that fails. DisassociateUser removes the
 * sharing row and the caregiver's notification preferences for that account. Each method opens its
 * own HC_DBEntities context, so no database state is shared between calls.
 */
namespace ElraRa.DataAccess.ADLApiDA
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ElraRa.DataAccess.ADLDbModel;
    using ElraRa.DataAccess.ADLHelpers;
    using ElraRa.Infrastructure;
    using ElraRa.Infrastructure.Exceptions;
    using ElraRa.Infrastructure.Infrastructure.Ioc;
    using ElraRa.Infrastructure.Interfaces.Account;
    using ElraRa.Infrastructure.Interfaces.Api;
    using ElraRa.Infrastructure.Interfaces.Credentials.Login;
    using ElraRa.Infrastructure.Interfaces.Helpers;
    using ElraRa.Infrastructure.Interfaces.Settings;
    using ElraRa.Infrastructure.Interfaces.Settings.Adl;
    using ElraRa.Infrastructure.Interfaces.Settings.NotificationPreferences;
    using ElraRa.Infrastructure.Interfaces.Users;
    using ElraRa.Infrastructure.JsonEntities;
    using ElraRa.Infrastructure.Logging;
    using ElraRa.Infrastructure.ServicePackages;
    using ElraRa.Infrastructure.Settings;

    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
    {
        public void AssociateUser(bool isAdd, string accountIdentifier, int panelId, string userName, int userId, CareGiverType careGiverType, IAlertPreferences alertPreferences, ICommunicationMethods communicationMethods)
        {
            // Tries the user name first and falls back to the numeric id. A user that exists but
            // is not an ICareGiverAdlUser counts as not found, just like a missing user.
            var careGiverUser = (GetUser(userName) as ICareGiverAdlUser ?? GetUser(userId) as ICareGiverAdlUser);
            if (careGiverUser == null)
            {
                throw new BaseServerException($"{ResponseCode.UserNotFound}{Environment.NewLine}AssociateUser failed!")
                {
                    Response = ResponseCode.UserNotFound
                };
            }

            // Validation runs before any database work, so a rejected request leaves no partial
            // changes behind. isAdd is used only here, and both the add and update cases go down
            // the same path below.
            _adlAssociateUserToAccountValidator.Validate(isAdd, accountIdentifier, panelId, careGiverUser, careGiverType);

            using (var db = new HC_DBEntities())
            {
                // The account identifier is tried first and the panel id second, so a caller may
                // supply either one. AddAndAssociateUser passes an empty identifier and relies on
                // the panel.
                var resident = db.GetResident(accountIdentifier) ?? db.GetResident(panelId);

                // A caregiver may only be linked to a resident whose CMS user belongs to the same
                // vendor.
                if (resident.CmsUser.VendorId != careGiverUser.VendorId)
                {
                    throw new BaseServerException($"{ResponseCode.UserIsNotBelongToTheSameVendorOfRresident}{Environment.NewLine}AssociateUser failed!")
                    {
                        Response = ResponseCode.UserIsNotBelongToTheSameVendorOfRresident
                    };
                }

                // There is at most one sharing row per resident and caregiver pair. Any existing
                // row is found here so that its flags can be carried over.
                var currentShareInfTbl = db.ShareInfTbl.FirstOrDefault(o => o.PatientId == resident.CmsUser.CmsUserId && o.ShareUserId == careGiverUser.UserId);

                if (currentShareInfTbl != null)
                {
                    // The old row is deleted and saved at once, but the currentShareInfTbl object
                    // stays in memory. Its flag values are still copied into the new row further
                    // down, so a re-association keeps the caregiver's earlier choices.
                    db.ShareInfTbl.Remove(currentShareInfTbl);
                    db.SaveChanges();
                }

                // Vendor-, role-, caregiver-type- and service-package-specific defaults. They only
                // take effect when no earlier row existed.
                var defaultSettings = _alertPreferencesDefaultsDal.GetDefaultAlertPreferences(resident.CmsUser.VendorId, AdlUserRolesEnum.CareGiver, careGiverType, resident.ServicePackageCode);
                // A non-zero panel id takes priority over the identifier given. The account is
                // re-derived from the panel so that the package and notification lookups below use
                // the panel's own account.
                if (panelId != 0)
                {
                    accountIdentifier = PanelHelperDA.GetAccountByPanelId(panelId);
                }

                var account = _servicePackageDataAccess.GetPackageForAccount(accountIdentifier);
                // If the account has no service package, the caregiver gets no default
                // notification preferences. The sharing row is still written either way.
                if (account != null)
                {
                    var notificationPreferences = _notificationPreferencesDal.GetDefaultNotificationPreferences(resident.CmsUser.VendorId, (int)AdlUserRolesEnum.CareGiver, account.Id);
                    _notificationPreferencesDal.SetUserNotificationPreferences(careGiverUser.UserId, _accountsDataAccess.GetAccountId(accountIdentifier), notificationPreferences);
                }

                // Starts a fresh row keyed by caregiver and resident. Its alert and report flags
                // come from one of three layers applied in order: the previous row or the vendor
                // defaults, and then any values the caller supplied.
                ShareInfTbl cmsUserTbl = new ShareInfTbl
                {
                    ShareUserId = careGiverUser.UserId,
                    CareGiverType = careGiverUser.CareGiverType.ToString(),
                    PatientId = resident.CmsUser.CmsUserId
                };
                // Re-association path: every flag is copied from the removed row, so anything the
                // caregiver changed earlier survives.
                if (currentShareInfTbl != null)
                {
                    cmsUserTbl.bGetPanic = currentShareInfTbl.bGetPanic;
                    cmsUserTbl.bGetActvt = currentShareInfTbl.bGetActvt;
                    cmsUserTbl.bGetSmoke = currentShareInfTbl.bGetSmoke;
                    cmsUserTbl.bGetWtLkge = currentShareInfTbl.bGetWtLkge;
                    cmsUserTbl.bGetFall = currentShareInfTbl.bGetFall;
                    cmsUserTbl.bGetDoor = currentShareInfTbl.bGetDoor;
                    cmsUserTbl.bGetNtAtHm = currentShareInfTbl.bGetNtAtHm;
                    cmsUserTbl.GetPresenceAlert = currentShareInfTbl.GetPresenceAlert;
                    cmsUserTbl.GetExcessiveActivityAlert = currentShareInfTbl.GetExcessiveActivityAlert;
                    cmsUserTbl.GetLowActivityAlert = currentShareInfTbl.GetLowActivityAlert;
                    cmsUserTbl.GetUnexpectedEntryExit = currentShareInfTbl.GetUnexpectedEntryExit;
                    cmsUserTbl.GetExtremeTemperature = currentShareInfTbl.GetExtremeTemperature;
                    cmsUserTbl.bGetTech = currentShareInfTbl.bGetTech;
                    cmsUserTbl.DailyReportSMS = currentShareInfTbl.DailyReportSMS;
                    cmsUserTbl.DailyReportEmail = currentShareInfTbl.DailyReportEmail;
                    cmsUserTbl.AlertNotificationSMS = currentShareInfTbl.AlertNotificationSMS;
                    cmsUserTbl.AlertNotificationEmail = currentShareInfTbl.AlertNotificationEmail;
                    cmsUserTbl.SendReportsBySMS = currentShareInfTbl.SendReportsBySMS;
                    cmsUserTbl.SendReportsByEmail = currentShareInfTbl.SendReportsByEmail;
                    cmsUserTbl.GetGasAlert = currentShareInfTbl.GetGasAlert;
                }
                else
                {
                    // First-time path: flags come from the defaults. Both the DailyReport* and the
                    // SendReportsBy* columns take the same sendReports* default values.
                    cmsUserTbl.bGetPanic = defaultSettings.AlertPreferences.sos;
                    cmsUserTbl.bGetActvt = defaultSettings.AlertPreferences.abnormalActivity;
                    cmsUserTbl.bGetSmoke = defaultSettings.AlertPreferences.smoke;
                    cmsUserTbl.bGetWtLkge = defaultSettings.AlertPreferences.waterLeakage;
                    cmsUserTbl.bGetFall = defaultSettings.AlertPreferences.possibleFall;
                    cmsUserTbl.bGetDoor = defaultSettings.AlertPreferences.doorOpen;
                    cmsUserTbl.bGetNtAtHm = defaultSettings.AlertPreferences.notAtHome;
                    cmsUserTbl.GetPresenceAlert = defaultSettings.AlertPreferences.presence;
                    cmsUserTbl.GetExcessiveActivityAlert = defaultSettings.AlertPreferences.excessiveActivity;
                    cmsUserTbl.GetLowActivityAlert = defaultSettings.AlertPreferences.lowActivity;
                    cmsUserTbl.GetUnexpectedEntryExit = defaultSettings.AlertPreferences.unexpectedEntryExit;
                    cmsUserTbl.GetExtremeTemperature = defaultSettings.AlertPreferences.extremeTemperature;
                    cmsUserTbl.bGetTech = defaultSettings.AlertPreferences.technical;
                    cmsUserTbl.DailyReportSMS = defaultSettings.CommunicationMethods.sendReportsBySMS;
                    cmsUserTbl.DailyReportEmail = defaultSettings.CommunicationMethods.sendReportsByEmail;
                    cmsUserTbl.AlertNotificationSMS = defaultSettings.CommunicationMethods.sendAlertsBySMS;
                    cmsUserTbl.AlertNotificationEmail = defaultSettings.CommunicationMethods.sendAlertsByEmail;
                    cmsUserTbl.SendReportsBySMS = defaultSettings.CommunicationMethods.sendReportsBySMS;
                    cmsUserTbl.SendReportsByEmail = defaultSettings.CommunicationMethods.sendReportsByEmail;
                    cmsUserTbl.GetGasAlert = defaultSettings.AlertPreferences.gas;
                }

                // The caller's values are laid over the base values one field at a time, and a
                // null field keeps the base value. For example, sos=false and smoke=null give
                // bGetPanic=false, while bGetSmoke stays whatever the earlier row or the defaults
                // set.
                if (alertPreferences != null)
                {
                    cmsUserTbl.bGetPanic = alertPreferences.sos ?? cmsUserTbl.bGetPanic;
                    cmsUserTbl.bGetActvt = alertPreferences.abnormalActivity ?? cmsUserTbl.bGetActvt;
                    cmsUserTbl.bGetSmoke = alertPreferences.smoke ?? cmsUserTbl.bGetSmoke;
                    cmsUserTbl.bGetWtLkge = alertPreferences.waterLeakage ?? cmsUserTbl.bGetWtLkge;
                    cmsUserTbl.bGetFall = alertPreferences.possibleFall ?? cmsUserTbl.bGetFall;
                    cmsUserTbl.bGetDoor = alertPreferences.doorOpen ?? cmsUserTbl.bGetDoor;
                    cmsUserTbl.bGetNtAtHm = alertPreferences.notAtHome ?? cmsUserTbl.bGetNtAtHm;
                    cmsUserTbl.GetPresenceAlert = alertPreferences.presence ?? cmsUserTbl.GetPresenceAlert;
                    cmsUserTbl.GetExcessiveActivityAlert = alertPreferences.excessiveActivity ?? cmsUserTbl.GetExcessiveActivityAlert;
                    cmsUserTbl.GetLowActivityAlert = alertPreferences.lowActivity ?? cmsUserTbl.GetLowActivityAlert;
                    cmsUserTbl.GetUnexpectedEntryExit = alertPreferences.unexpectedEntryExit ?? cmsUserTbl.GetUnexpectedEntryExit;
                    cmsUserTbl.GetExtremeTemperature = alertPreferences.extremeTemperature ?? cmsUserTbl.GetExtremeTemperature;
                    cmsUserTbl.bGetTech = alertPreferences.technical ?? cmsUserTbl.bGetTech;
                    cmsUserTbl.GetGasAlert = alertPreferences.gas ?? cmsUserTbl.GetGasAlert;
                }
                // Laid over the row in the same null-means-keep way as the alert flags. A non-null
                // sendReportsBySMS sets both DailyReportSMS and SendReportsBySMS, and
                // sendReportsByEmail likewise sets both email columns.
                if (communicationMethods != null)
                {
                    cmsUserTbl.DailyReportSMS = communicationMethods.sendReportsBySMS ?? cmsUserTbl.SendReportsBySMS;
                    cmsUserTbl.DailyReportEmail = communicationMethods.sendReportsByEmail ?? cmsUserTbl.SendReportsByEmail;
                    cmsUserTbl.AlertNotificationSMS = communicationMethods.sendAlertsBySMS ?? cmsUserTbl.AlertNotificationSMS;
                    cmsUserTbl.AlertNotificationEmail = communicationMethods.sendAlertsByEmail ?? cmsUserTbl.AlertNotificationEmail;
                    cmsUserTbl.SendReportsBySMS = communicationMethods.sendReportsBySMS ?? cmsUserTbl.SendReportsBySMS;
                    cmsUserTbl.SendReportsByEmail = communicationMethods.sendReportsByEmail ?? cmsUserTbl.SendReportsByEmail;
                }
                
                // Inserts the new row, since the old one was already deleted above. The removal
                // and the insert are saved separately, so a failure here leaves the pair with no
                // sharing row at all.
                db.ShareInfTbl.AddOrUpdate(cmsUserTbl);
                db.SaveChanges();
            }
        }

        public void AddAndAssociateUser(int panelId, IBaseAdlUser adlUser, CareGiverType careGiverType, IAlertPreferences alertPreferences, ICommunicationMethods communicationMethods)
        {
            // The incoming user must already be a caregiver object. Otherwise the method fails
            // with UserNotFound before anything is created.
            var careGiverUser = adlUser as ICareGiverAdlUser;
            if (careGiverUser == null)
            {
                throw new BaseServerException($"{ResponseCode.UserNotFound}{Environment.NewLine}AssociateUser failed!")
                {
                    Response = ResponseCode.UserNotFound
                };
            }

            // Validated as a non-add request with no account identifier, so the panel id alone
            // decides the target account.
            _adlAssociateUserToAccountValidator.Validate(false, string.Empty, panelId, careGiverUser, careGiverType);

            AddUser(careGiverUser);

            // Re-reads the user by name after the insert to get the database-assigned UserId,
            // which AssociateUser and the cleanup step both need. If the user cannot be read back,
            // the request is reported as an internal error.
            careGiverUser = GetUser(careGiverUser.UserName) as ICareGiverAdlUser;
            if (careGiverUser == null)
            {
                throw new BaseServerException($"{ResponseCode.UnspecifiedInternalServerError}{Environment.NewLine}AssociateUser failed!")
                {
                    Response = ResponseCode.UnspecifiedInternalServerError
                };
            }

            // Creating and associating the user are not one transaction. If association fails for
            // any reason, the new user is deleted by hand and the original exception is rethrown
            // with its stack intact.
            try
            {
                AssociateUser(false, string.Empty, panelId, careGiverUser.UserName, careGiverUser.UserId, careGiverType, alertPreferences, communicationMethods);
            }
            catch (Exception)
            {
                DeleteUser(careGiverUser.UserId);
                throw;
            }
        }

        private void DeleteUser(int userId)
        {
            using (var db = new HC_DBEntities())
            {
                // Removes the user's AccountUsers links together with the user row itself, saved
                // in one SaveChanges call, so no link row is left pointing at the deleted user.
                var dbUser = db.CmsUserTbl.FirstOrDefault(u => u.CmsUserId == userId);
                if (dbUser.AccountUsers.Any())
                {
                    db.AccountUsers.RemoveRange(dbUser.AccountUsers);
                }
                db.CmsUserTbl.Remove(dbUser);
                db.SaveChanges();
            }
        }

        public void DisassociateUser(string accountIdentifier, int panelId, string userName, int userId)
        {
            // Same lookup rule as AssociateUser: the name first, then the id, and only caregiver
            // users count.
            var careGiverUser = (GetUser(userName) as ICareGiverAdlUser) ?? (GetUser(userId) as ICareGiverAdlUser);
            if (careGiverUser == null)
            {
                throw new BaseServerException($"{ResponseCode.UserNotFound}{Environment.NewLine}DisassociateUser failed!")
                {
                    Response = ResponseCode.UserNotFound
                };
            }
            using (var db = new HC_DBEntities())
            {
                // Unlike AssociateUser, a missing resident is reported as
                // UserIsNotBelongToAccount.
                var resident = db.GetResident(accountIdentifier) ?? db.GetResident(panelId);

                if (resident == null)
                {
                    throw new BaseServerException($"{ResponseCode.UserIsNotBelongToAccount}{Environment.NewLine}DisassociateUser failed!")
                    {
                        Response = ResponseCode.UserIsNotBelongToAccount
                    };
                }

                // Only sharing rows whose caregiver is not disabled are considered, where a null
                // bDisable counts as enabled. SingleOrDefault throws if more than one such row
                // matches this caregiver, and gives null if none matches.
                var shareUsers = db.ShareInfTbl.Where(o => o.PatientId == resident.CmsUser.CmsUserId);
                var tbl = shareUsers
                    .Join(db.CmsUserTbl, (sit) => sit.ShareUserId, (cut) => cut.CmsUserId, (tbl, userTbl) => new { tbl, userTbl.bDisable })
                    .Where(tbl => tbl.bDisable == null || (tbl.bDisable != null && tbl.bDisable.Value == false))
                    .SingleOrDefault(o => o.tbl.ShareUserId == careGiverUser.UserId);

                // The account is needed only to find the account id for deleting notification
                // preferences. The panel is used to look it up when no identifier was given.
                if (string.IsNullOrEmpty(accountIdentifier))
                {
                    accountIdentifier = PanelHelperDA.GetAccountByPanelId(panelId);
                }

                // With no active association nothing is changed and no error is raised.
                // Preferences are deleted only after the row removal has been saved.
                if (tbl != null)
                {
                    db.ShareInfTbl.Remove(tbl.tbl);
                    db.SaveChanges();
                    _notificationPreferencesDal.DeleteUserNotificationPreferences(careGiverUser.UserId, _accountsDataAccess.GetAccountId(accountIdentifier));
                }
            }
        }

        public bool IsUserAssociatedWithPanel(int userId, int panelId)
        {
            // Returns false both when the lookup gives null and when the user is absent from the
            // panel's user ids.
            var userIds = GetUserIdByPanelId(panelId);

            if (userIds == null)
            {
                return false;
            }
            return userIds.Contains(userId);
        }

        public void LogUserLogin(bool success, LoginApiLoggingDataDto loginLogData)
        {
            // Writes exactly one audit row per attempt, to the success table or the failure table.
            // Both kinds of row carry the same fields, with a new Guid as key and the time taken
            // from the database's UTC clock.
            using (var db = new HC_DBEntities())
            {
                if (success)
                {
                    var loggedIn = new UserLoginsSuccess()
                    {
                        Id = Guid.NewGuid(),
                        LoginTime = _dateTimeProviderDataAccess.GetDbUtcTime(),
                        UserName = loginLogData.UserName,
                        AdditionalData = loginLogData.AdditionalData,
                        DeviceMetaData = loginLogData.DeviceMetaData,
                        IpAddress = loginLogData.IpAddress,
                        Request = loginLogData.Request,
                        ResponseCode = loginLogData.ResponseCode.ToString()
                    };
                    db.UserLoginsSuccess.Add(loggedIn);
                }
                else
                {
                    var failedTologIn = new UserLoginsFailed
                    {
                        Id = Guid.NewGuid(),
                        LoginTime = _dateTimeProviderDataAccess.GetDbUtcTime(),
                        UserName = loginLogData.UserName,
                        AdditionalData = loginLogData.AdditionalData,
                        DeviceMetaData = loginLogData.DeviceMetaData,
                        IpAddress = loginLogData.IpAddress,
                        Request = loginLogData.Request,
                        ResponseCode = loginLogData.ResponseCode.ToString()
                    };

                    db.UserLoginsFailed.Add(failedTologIn);
                }
                db.SaveChanges();
            }
        }

        public bool SetUserResetPasswordToken(IBaseAdlUser user, IUserResetPasswordToken token)
        {
            using (var db = new HC_DBEntities())
            {
                // Returns false when the user id has no CMS user row. Otherwise it returns true
                // once the token is saved.
                var dbUser = db.CmsUserTbl.FirstOrDefault(o => o.CmsUserId == user.UserId);
                if (dbUser == null)
                {
                    return false;
                }

                var tempToken = new UsersTempTokens()
                {
                    Id = Guid.NewGuid(),
                    Token = token.Token,
                    IssueTime = token.IssueTime,
                    UserId = dbUser.CmsUserId
                };

                // Deletes every earlier token of this user and adds the new one in the same
                // SaveChanges, so only the newest reset token is stored for the user.
                db.UsersTempTokens.RemoveRange(dbUser.UsersTempTokens);
                db.UsersTempTokens.Add(tempToken);

                db.SaveChanges();
            }

            return true;
        }

        public IUserResetPasswordTokenWithUser GetUserByResetPasswordToken(string tempToken, string userName)
        {
            using (var db = new HC_DBEntities())
            {
                // The token must match exactly. A token whose user row is missing is treated the
                // same as an unknown token.
                var dbToken = db.UsersTempTokens.FirstOrDefault(o => o.Token == tempToken);
                if (dbToken == null || dbToken.CmsUserTbl == null)
                {
                    _logger.ErrorWithoutException(nameof(GetUserByResetPasswordToken), "Temp token not found");
                    return null;
                }

                // The user name check is optional, and a blank or whitespace name skips it. The
                // stored name is trimmed but the supplied one is not, and case is ignored, so a
                // stored "Anna " matches "anna" but not " anna".
                if (!string.IsNullOrWhiteSpace(userName) && !dbToken.CmsUserTbl.CmsUserName.Trim().Equals(userName, StringComparison.InvariantCultureIgnoreCase))
                {
                    _logger.ErrorWithoutException(nameof(GetUserByResetPasswordToken), $"User name not matched {userName}", userName);
                    return null;
                }

                // Loads the full user model through GetUser. Each failure along the way is logged
                // and returns null rather than throwing.
                var user = GetUser(dbToken.CmsUserTbl.CmsUserId);
                if (user == null)
                {
                    _logger.ErrorWithoutException(nameof(GetUserByResetPasswordToken), "User not found by temp token");
                    return null;
                }

                // The result object comes from the IoC container and holds the stored issue time.
                // This method does not compare that time with the current time.
                var tokenUser = IocManager.Instance.Resolve<IUserResetPasswordTokenWithUser>();

                tokenUser.IssueTime = dbToken.IssueTime;
                tokenUser.Token = dbToken.Token;
                tokenUser.User = user;

                return tokenUser;
            }
        }
    }
}
