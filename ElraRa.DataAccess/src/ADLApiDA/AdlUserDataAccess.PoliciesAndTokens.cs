/*
 * Stores and reads per-user security data in the database: password changes with a bounded
 * password history, policy acceptance and invalidation, session tokens with their provider
 * parameters, and language lookups. Each public method opens its own HC_DBEntities context and,
 * where it writes, calls SaveChanges once at the end, so its changes are saved together. The
 * private helpers take the caller's context and only queue changes, so they must run before that
 * final save. Session tokens tie an owner id and provider to a token string. GetCredentials later
 * turns that token back into a session user with its stored parameters.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Eula;
using ElraRa.Infrastructure.Interfaces.PoliciesAcceptance;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.Users;

#endregion

namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
    {
        #region ChangeUserPassword

        /// <summary>
        /// Replaces the user's password, records it in the password history, and trims that
        /// history. If a reset token is given, the token is also consumed. Everything is saved with
        /// one SaveChanges call.
        /// </summary>
        public void ChangeUserPassword(IBaseAdlUser user, string newPasswordEncrypted,
            IUserResetPasswordToken resetPasswordToken,
            UserPasswordExpiredStateEnum? passwordExpiredState)
        {
            using (var context = new HC_DBEntities())
            {
                // First throws if no user row has this id, so an unknown user stops the change
                // before anything is queued.
                var adluser = context.CmsUserTbl.First(o => o.CmsUserId == user.UserId);
                var adlUserPasswordHistory = adluser.UserPasswordHistory.ToList();
                var exceededUserPasswordHistory = new List<UserPasswordHistory>();
                // Newest entries come first, and all but the newest 9 are marked for removal. The
                // new entry is then added, so the history ends at 10 at most. For example, 12
                // stored entries leave 3 to remove, and 9 + 1 = 10 remain.
                exceededUserPasswordHistory.AddRange(adlUserPasswordHistory.OrderByDescending(o => o.UpdateTime)
                    .Skip(9));

                // The timestamp comes from the database's UTC clock rather than the server's, so
                // ordering by UpdateTime stays consistent with other rows.
                var newPassword = new UserPasswordHistory
                {
                    RowId = Guid.NewGuid(),
                    Password = newPasswordEncrypted,
                    UpdateTime = _dateTimeProviderDataAccess.GetDbUtcTime(),
                    UserId = adluser.CmsUserId
                };

                // Only the user's own temp token with a matching value is removed. A token that is
                // unknown or already used is ignored, and the password still changes.
                if (resetPasswordToken != null) // if is a reset password.
                {
                    var lastTempToken = adluser.UsersTempTokens.FirstOrDefault(o =>
                        o.Token == resetPasswordToken.Token);

                    if (lastTempToken != null)
                    {
                        context.UsersTempTokens.Remove(lastTempToken);
                    }
                }

                adluser.Password = newPasswordEncrypted;

                // A null state leaves the stored expiry state as it is. Any given enum value is
                // stored as its integer.
                if (passwordExpiredState != null)
                {
                    adluser.PasswordExpiredState = (int)passwordExpiredState;
                }

                // Old history rows are removed and the new row added in the same SaveChanges, so
                // the trim and the insert succeed or fail together.
                context.UserPasswordHistory.RemoveRange(exceededUserPasswordHistory);
                context.UserPasswordHistory.Add(newPassword);
                context.SaveChanges();
            }
        }

        #endregion

        #region AcceptPolicies

        #region AcceptPolicies

        public void AcceptPolicies(IPoliciesAcceptanceData policiesAcceptanceData)
        {
            // An empty set returns early, before any context is opened or anything is written.
            if (!policiesAcceptanceData.Any())
            {
                return;
            }

            using (var context = new HC_DBEntities())
            {
                // One database timestamp is read once and shared, so every policy accepted in this
                // call records the same acceptance time.
                var acceptance = _dateTimeProviderDataAccess.GetDbUtcTime();

                foreach (var policyAcceptance in policiesAcceptanceData)
                {
                    // AcceptPolicy only queues changes on the shared context. The single
                    // SaveChanges below writes all of them together.
                    AcceptPolicy(context, policyAcceptance, acceptance);
                }

                context.SaveChanges();
            }
        }

        #endregion

        #endregion

        #region InvalidatePolicies

        /// <summary>
        /// Reports one result per requested policy: Success when matching acceptance rows exist,
        /// Fault otherwise. Every matched row is then moved to a new version so it no longer
        /// matches the empty version.
        /// </summary>
        public IPoliciesInvalidateDataResult InvalidatePolicies(IPoliciesInvalidateData policiesInvalidateData)
        {
            var policiesInvalidateDataResult = IocManager.Instance.Resolve<IPoliciesInvalidateDataResult>();
            using (var context = new HC_DBEntities())
            {
                var invalidateList = new List<EulaHistory>();

                foreach (var policyInvalidateData in policiesInvalidateData)
                {
                    var policytype = policyInvalidateData.PolicyType.ToDataBaseString();
                    // Only acceptance rows whose Version is the empty string are matched for this
                    // policy type and user.
                    var version = string.Empty;

                    var acceptanceHistoryRecords = context.EulaHistory.Where(o =>
                        o.PolicyAcceptanceType == policytype &&
                        o.UserId == policyInvalidateData.UserId &&
                        o.Version == version);

                    var resultStatus =
                        acceptanceHistoryRecords.Any()
                            ? PolicyInvalidateResultStatusEnum.Success
                            : PolicyInvalidateResultStatusEnum.Fault;

                    var policyResult = new PolicyInvalidateDataResultDto(policyInvalidateData)
                                       {
                                           ResultStatus = resultStatus,
                                       };

                    policiesInvalidateDataResult.Add(policyResult);

                    // The query is deferred, so it runs again here. The rows it finds are
                    // collected for re-versioning after all requests are checked.
                    if (acceptanceHistoryRecords.Any())
                        invalidateList.AddRange(acceptanceHistoryRecords);
                }

                // One GUID is used for every row invalidated in this call, so they all share the
                // same new version string.
                var invalidatedVersion = Guid.NewGuid().ToString();

                foreach (var invalidate in invalidateList)
                {
                    invalidate.Version = invalidatedVersion;
                    // The rows were loaded by this context, so AddOrUpdate marks their changed
                    // Version for update in the single SaveChanges below.
                    context.EulaHistory.AddOrUpdate(invalidate);
                }

                context.SaveChanges();
            }

            return policiesInvalidateDataResult;
        }

        #endregion

        #region GetUserAcceptancePolicies

        /// <summary>
        /// Builds the user's acceptance records for the EULA and for cookies, in that order. Both
        /// are merged into one collection through AddOrUpdate.
        /// </summary>
        public IUserPoliciesAcceptanceHistoryRecords GetUserAcceptancePolicies(int userId,
            IPolicyAcceptanceDataAdditionalData policyAcceptanceDataAdditionalData)
        {
            var userPoliciesAcceptanceHistoryRecords =
                IocManager.Instance.Resolve<IUserPoliciesAcceptanceHistoryRecords>();
            using (var ctx = new HC_DBEntities())
            {
                // GetUser is called with the id, not with ctx, so the user is loaded separately
                // from the context used for the history queries.
                var user = GetUser(userId);

                var adlUserEulaHistoryRecord = GetUserEula(ctx, user, policyAcceptanceDataAdditionalData);
                userPoliciesAcceptanceHistoryRecords.AddOrUpdate(adlUserEulaHistoryRecord);

                var userCookiesHistoryRecord = GetUserCookies(ctx, user, policyAcceptanceDataAdditionalData);
                userPoliciesAcceptanceHistoryRecords.AddOrUpdate(userCookiesHistoryRecord);
            }

            return userPoliciesAcceptanceHistoryRecords;
        }

        private IUserCookiesHistoryRecord GetUserCookies(HC_DBEntities ctx, IBaseAdlUser user,
            IPolicyAcceptanceDataAdditionalData policyAcceptanceDataAdditionalData)
        {
            var userCookiesHistoryRecord = IocManager.Instance.Resolve<IUserCookiesHistoryRecord>();

            // Cookie acceptance is looked up with an empty version string, so any acceptance
            // stored under the empty version counts.
            var acceptedEula = GetAcceptedEulaHistoryLatest(ctx, user.UserId, policyAcceptanceDataAdditionalData,
                string.Empty, PoliciesAcceptanceTypesEnum.UserCookie);
            // When no acceptance is found, the date is set to null, which marks cookies as not
            // accepted.
            if (acceptedEula != null)
            {
                userCookiesHistoryRecord.AcceptanceDate = acceptedEula.Acceptance;
            }
            else
            {
                userCookiesHistoryRecord.AcceptanceDate = null;
            }

            return userCookiesHistoryRecord;
        }

        private IUserEulaHistoryRecord GetUserEula(HC_DBEntities ctx, IBaseAdlUser user,
            IPolicyAcceptanceDataAdditionalData policyAcceptanceDataAdditionalData)
        {
            var userEulaHistoryRecord = IocManager.Instance.Resolve<IUserEulaHistoryRecord>();

            // The vendor's settings supply the EULA link and the current version. Only an
            // acceptance of that exact version gives an acceptance date, so a newer vendor version
            // leaves the date null.
            var vendorSettings = _vendorsDal.GetVendorSettings(user.VendorId);

            userEulaHistoryRecord.Link = vendorSettings.EulaFullLink;
            userEulaHistoryRecord.Version = vendorSettings.EulaVersion;

            var acceptedEula = GetAcceptedEulaHistoryLatest(ctx, user.UserId, policyAcceptanceDataAdditionalData,
                                                            vendorSettings.EulaVersion, PoliciesAcceptanceTypesEnum.Eula);
            if (acceptedEula != null)
            {
                userEulaHistoryRecord.AcceptanceDate = acceptedEula.Acceptance;
            }
            else
            {
                userEulaHistoryRecord.AcceptanceDate = null;
            }

            return userEulaHistoryRecord;
        }

        #endregion

        #region SessionTokens

        #region InsertIntoUserSessionToken

        /// <summary>
        /// Stores a session token for a regular user together with the user's role. When no
        /// parameters are given, the default parameters for the Adl provider are used. Unlike the
        /// device and registration overloads, existing tokens for the user are kept.
        /// </summary>
        public void InsertIntoUserSessionToken(IBaseAdlUser adlUser, SessionToken sessionToken,
            IExternalPartySessionTokenParameters externalPartySessionTokenParameters = null)
        {
            // Each overload falls back to the parameters of its own owner kind: Adl for users,
            // Device for devices, Registration for phone registrations.
            externalPartySessionTokenParameters ??=
                ExternalPartySessionTokenParametersFactory.Get(AuthenticationProviderTypesEnum.Adl);
            using (var ctx = new HC_DBEntities())
            {
                InsertIntoUserSessionToken(adlUser.UserId, (int)adlUser.Role, sessionToken,
                                           externalPartySessionTokenParameters, ctx);

                ctx.SaveChanges();
            }
        }

        public void InsertIntoUserSessionToken(IDeviceAdl device, SessionToken sessionToken,
            IExternalPartySessionTokenParameters externalPartySessionTokenParameters)
        {
            externalPartySessionTokenParameters ??=
                ExternalPartySessionTokenParametersFactory.Get(AuthenticationProviderTypesEnum.Device);
            using (var ctx = new HC_DBEntities())
            {
                // A device keeps one token only: all rows with this id in the UserId column are
                // queued for deletion before the new token is inserted.
                DeleteExistingDeviceTokens(device.Id, ctx);

                // Devices have no role, so null is stored. The device id goes in the same owner
                // column that user ids use.
                InsertIntoUserSessionToken(device.Id, null, sessionToken, externalPartySessionTokenParameters, ctx);

                ctx.SaveChanges();
            }
        }

        public void InsertIntoUserSessionToken(IPhoneNumberRegistrationAttemptData phoneNumberRegistration, SessionToken sessionToken,
            IExternalPartySessionTokenParameters externalPartySessionTokenParameters)
        {
            externalPartySessionTokenParameters ??=
                ExternalPartySessionTokenParametersFactory.Get(AuthenticationProviderTypesEnum.Registration);
            using (var ctx = new HC_DBEntities())
            {
                // The registration attempt id is also stored in the UserId column, so earlier
                // tokens for the same id are removed first, as for devices.
                DeleteExistingDeviceTokens(phoneNumberRegistration.Id, ctx);

                InsertIntoUserSessionToken(phoneNumberRegistration.Id, null, sessionToken, externalPartySessionTokenParameters, ctx);

                ctx.SaveChanges();
            }
        }

        private void DeleteExistingDeviceTokens(int ownerId, HC_DBEntities ctx)
        {
            // Only queues the removal. The caller's SaveChanges performs it, together with the new
            // token's parameter rows.
            ctx.UserSessionToken.RemoveRange(ctx.UserSessionToken.Where(o => o.UserId == ownerId));
        }

        private void InsertIntoUserSessionToken(int ownerId, int? role, SessionToken sessionToken,
                                                IExternalPartySessionTokenParameters
                                                    externalPartySessionTokenParameters, HC_DBEntities ctx)
        {
            var authPr = externalPartySessionTokenParameters.AuthenticationProvider.ToString();
            // The token row is created through the stored procedure helper, which returns the new
            // row's id. ctx is not passed to it, and the parameter rows added below reference that
            // id.
            var userSessionTokenId = StoredProcedureHelper.InsertIntoUserSessionToken(
                    ownerId,
                    role,
                    sessionToken.Token,
                    authPr);

            // Each provider parameter becomes one row under the new token id, with its key stored
            // in database string form. The rows are only written when the caller saves ctx.
            foreach (var param in externalPartySessionTokenParameters.ToSessionTokenParameterDtoCollection())
            {
                var userSessionTokenAdditionalParameters = new UserSessionTokenAdditionalParameters
                {
                    RowId = Guid.NewGuid(),
                    SessionTokenId = userSessionTokenId,
                    ParameterKey = param.Key.ToDataBaseString(),
                    ParameterValue = param.Value,
                };

                ctx.UserSessionTokenAdditionalParameters.Add(userSessionTokenAdditionalParameters);
            }
        }

        #endregion

        #region GetSessionToken

        public List<string> GetSessionToken(List<int> userIds)
        {
            using (var ctx = new HC_DBEntities())
            {
                // Returns the tokens of every owner in the list. An empty list gives an empty
                // result.
                return ctx.UserSessionToken.Where(o => userIds.Contains(o.UserId)).Select(p => p.Token).ToList();
            }
        }

        #endregion

        #region DeleteFromUserSessionToken

        /// <summary>
        /// Deletes the token if it exists and returns the provider it was issued for. An unknown
        /// token deletes nothing and returns Adl.
        /// </summary>
        public AuthenticationProviderTypesEnum DeleteFromUserSessionToken(string token)
        {
            using (var ctx = new HC_DBEntities())
            {
                var tokenId = ctx.UserSessionToken.FirstOrDefault(ust => ust.Token == token);
                if (tokenId != null)
                {
                    ctx.UserSessionToken.Remove(tokenId);
                    ctx.SaveChanges();

                    return AuthenticationProviderTypesEnumExt.GetAuthenticationProviderTypeFromDataBaseString(tokenId.AuthenticationProvider);
                }

                return AuthenticationProviderTypesEnum.Adl;
            }
        }

        #endregion

        #region RemoveTokensForUser

        public void RemoveTokensForUser(int userId, IEnumerable<string> tokensToKeep = null)
        {
            // A null keep-list becomes an empty list, so the user's tokens are all removed.
            tokensToKeep ??= new List<string>();

            using (var ctx = new HC_DBEntities())
            {
                ctx.UserSessionToken.RemoveRange(ctx.UserSessionToken.Where(ust =>
                    ust.UserId == userId && !tokensToKeep.Contains(ust.Token)));

                ctx.SaveChanges();
            }
        }

        #endregion

        #region GetCredentials

        /// <summary>
        /// Rebuilds a session user from a stored token. If the token is not found, the resolved
        /// object is returned without any of its fields set here, so callers must check it.
        /// </summary>
        public IAdlSessionUser GetCredentials(string token)
        {
            var creds = IocManager.Instance.Resolve<IAdlSessionUser>();
            using (var dbContext = new HC_DBEntities())
            {
                var sessionToken = dbContext.UserSessionToken.FirstOrDefault(o => o.Token == token);
                if (sessionToken != null)
                {
                    creds.UserId = sessionToken.UserId;
                    // Device and registration tokens are stored without a role, so Role is set
                    // only when one was saved.
                    if (sessionToken.UserRole != null)
                        creds.Role = (AdlUserRolesEnum)sessionToken.UserRole.Value;
                    creds.IssueTime = sessionToken.IssueTime;
                    creds.UserToken = token;

                    var authenticationProvider =
                        AuthenticationProviderTypesEnumExt.GetAuthenticationProviderTypeFromDataBaseString(
                            sessionToken.AuthenticationProvider);
                    creds.ExternalPartySessionTokenParameters =
                        ExternalPartySessionTokenParametersFactory.Get(authenticationProvider);

                    // The stored parameter rows are converted back from their database key strings
                    // and grouped under the token's id. The provider's parameters object is then
                    // loaded from that collection.
                    var parameters =
                        new ExternalPartySessionTokenParameterDtoCollection
                        {
                            SessionTokenId = int.Parse(sessionToken.Id.ToString()),
                        };

                    parameters.AddRange(
                           sessionToken.UserSessionTokenAdditionalParameters.Select(
                                                               additionalParameter =>
                                                                   new ExternalPartySessionTokenParameterDto(
                                                                       additionalParameter
                                                                           .ParameterKey
                                                                           .ToExternalPartySessionTokenParameterTypeFromDataBaseString(),
                                                                       additionalParameter
                                                                           .ParameterValue)));

                    creds.ExternalPartySessionTokenParameters.LoadFrom(parameters);

                    // Called last, once the user id, role and parameters are set on the
                    // credentials.
                    FillSessionUserDetailsByOwner(creds);
                }

                return creds;
            }
        }

        #endregion

        #endregion

        #region GetLanguages

        public List<ILanguage> GetLanguages()
        {
            using (var ctx = new HC_DBEntities())
            {
                var languages = new List<ILanguage>();
                // Only the listed columns are projected, and Distinct drops rows identical in all
                // of them. The result is ordered by LanguageID.
                var queryLanguages =
                    ctx.LanguageTable.Select(x =>
                           new
                           {
                               x.LanguageID,
                               x.LanguageName,
                               x.LanguageKey,
                               x.CountryName,
                               x.RightToLeft,
                               x.InLanguage
                           })
                       .Distinct()
                       .OrderBy(o => o.LanguageID);

                foreach (var language in queryLanguages)
                {
                    var languageToReturn = IocManager.Instance.Resolve<ILanguage>();
                    languageToReturn.LanguageId = language.LanguageID;
                    languageToReturn.LanguageName = language.LanguageName;
                    languageToReturn.LanguageKey = language.LanguageKey;
                    languageToReturn.CountryName = language.CountryName;
                    // A null RightToLeft becomes the type's default value.
                    languageToReturn.RightToLeft = language.RightToLeft.GetValueOrDefault();
                    languageToReturn.InLanguage = language.InLanguage;

                    languages.Add(languageToReturn);
                }

                return languages;
            }
        }

        #endregion

        /// <summary>
        /// Resolves a user's culture from the key of the language assigned to that user.
        /// </summary>
        public CultureInfo GetUserLangugeInfo(int patientId)
        {
            using (var context = new HC_DBEntities())
            {
                string languageKey = string.Empty;

                var patient = context.CmsUserTbl.FirstOrDefault(o => o.CmsUserId == patientId);
                if (patient != null)
                {
                    var languageInfo =
                        context.LanguageTable.FirstOrDefault(o => o.LanguageID == patient.LanguageID);
                    if (languageInfo != null)
                    {
                        languageKey = languageInfo.LanguageKey;
                    }
                }

                // A missing user, a missing language row, or a blank key all fall back to the
                // current thread culture.
                if (string.IsNullOrWhiteSpace(languageKey))
                {
                    return CultureInfo.CurrentCulture;
                }

                // CultureInfo throws CultureNotFoundException when the stored key is not a culture
                // name the platform knows.
                return new CultureInfo(languageKey);
            }
        }
    }
}
