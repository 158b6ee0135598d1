/*
 * Validates a login first against the credentials data source and then against the directory. The
 * data source must report an existing account in a valid format. The directory must then accept
 * the user's own username and password, and the user loaded by name must be of an allowed type.
 * Non-resident users then pass a salted hash check and a dynamic password check, while other users
 * pass status and password expiry checks. Every outcome, success or failure, is returned as a
 * CredentialsValidationResult built by one helper, and a session token row can be written through
 * the data source.
 */
using BL.Sessions;
using PostSharp.Patterns.Diagnostics;
using System;
using ElraRa.DataAccess.DataAccess.Credentials;
using ElraRa.DataAccess.DataAccess.Credentials.Transactions;
using ElraRa.Infrastructure.AOP;
using ElraRa.Infrastructure.CustomCultures;
using ElraRa.Infrastructure.DataContracts.Context;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Entites.ActiveDirectory;
using ElraRa.Infrastructure.Entites.Device;
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Enums.ADL;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.InfoLogMgmt.Transactions;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Credentials;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.DynamicAuthentication;
using ElraRa.Infrastructure.Interfaces.Factories;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Utilities.AppToken;
using ElraRa.Infrastructure.Utilities.HashUtil;

namespace BL.Credentials
{
    /// <summary>
    /// Adl credentials validator is responsible for registration attempt data validation.
    /// </summary>
    public partial class ADLCredentialsValidator
    {
        /// <summary>
        /// Handed to the data source's dynamic password check for non-resident users, together with
        /// the user.
        /// </summary>
        private readonly IDynamicAuthenticationManager _dynamicAuthenticationManager;
        
        #region CredentialsValidation

        /// <summary>
        /// Inserts the specified session token into user session token table.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="sessionToken">The session token.</param>
        [BaseMethodAspect]
        private void InsertIntoUserSessionTokenTable(IBaseAdlUser user, SessionToken sessionToken)
        {
            // The token is stored in hashed form with its expiration date. The insert must report
            // exactly one affected row; zero or several rows both raise the exception below.
            if (Ioc.X<ICredentialsCommandDataSource>().InsertIntoUserSessionTokenTable(
                new UserIdentifier
                {
                    UserId = (int)user.UserId
                },
                SessionTokenHashUtil.GetDefault(sessionToken.Token), sessionToken.ExpirationDate) != 1)
            {
                // Thrown rather than returned as a response code, so the caller sees a failure
                // instead of a result object.
                throw new ApplicationException("Cannot insert session token into UserSessionToken table!");
            }
        }

        /// <summary>
        /// Validates the specified credentials validation input.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="adlUnitId">Calling Hospital</param>
        /// <param name="credentialsValidationInput">The credentials validation input.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">
        /// username
        /// or
        /// password
        /// </exception>
        [DistributedExecutionLimit(Key = "Single-Instance-ValidateNonRes-For-Registration", Limit = 1, ExecutionTimeout = 60000, ExecutionRetryInterval = 900, WaitTimeoutException = new[] { typeof(DistributedLockTimeoutException) })]
        [MethodTimerLoggingAspect(ReportMessenge = "Total Credentials Validation Time", ReportProperties = MethodTimerReportProperties.TotalTime)]
        [ExceptionHandlerAspect]
        public CredentialsValidationResult ValidateCredentials(string username, string password, int? adlUnitId, CredentialsValidationInput credentialsValidationInput)
        {
            #region validations

            // Both input checks run before any data source or directory call, so bad input never
            // reaches them.
            validateUserName(username);
            validatePassword(password);

            #endregion

            #region adl worker

            // The data source returns separate ADL and LDAP codes for this username and password;
            // a null result falls through to the invalid username or password response at the end.
            var adlResult = Ioc.X<ICredentialsCommandDataSource>().ADLCheckUserValid(username, password);

            // Both conditions are required: the account record must exist and the LDAP format must
            // be valid. Any other combination skips the directory check entirely.
            if (adlResult != null && adlResult.ADLResult == (int)ADLEnum.AccountRecordExist && adlResult.LdapResult == (int)ADLEnum.ValidFormat)
            {
                try
                {
                    // The directory connection uses the path and service credentials from
                    // configuration, while the user's own credentials are checked by
                    // IsAuthenticated below.
                    var activeDirectoryEntry = new ActiveDirectoryEntry
                    {
                        Path = ConfigurationEntryValue.GetADLHOSTPATH(),
                        Username = ConfigurationEntryValue.GetADLUSERNAME(),
                        Password = ConfigurationEntryValue.GetADLPASSWORD()
                    };

                    if (activeDirectoryEntry.IsAuthenticated(username, password) == false)
                    {
                        return BuildCredentialsValidationResult(ResponseCode.CredentialsValidationInvalidUsernameOrPassword);
                    }

                    // The user is loaded only after the directory has accepted the password, so
                    // the type, status and expiry checks below apply to an authenticated user.
                    IBaseAdlUser tempUser = new ADLUserFactory().GetAdlUserByUsername(username);

                    // The type check runs before the non-resident branch, so a user of a type
                    // outside the allowed list is refused even if it is non-resident.
                    if (!IsUserLoginAllowed(tempUser))
                    {
                        return BuildCredentialsValidationResult(ResponseCode.CredentialsValidationNotAllowedLoginUserType);
                    }

                    // non-resident adl user
                    if (tempUser is INonResidentAdlUser)
                    {
                        // Non-resident users return here and never reach the status and expiry
                        // checks below; their status is checked inside
                        // HandleNonResidentAdlUserLogin instead.
                        return HandleNonResidentAdlUserLogin(password, (INonResidentAdlUser)tempUser);
                    }


                    // Only Disabled and Locked are refused here; every other status continues to
                    // the expiry check.
                    if (tempUser.UserStatus == UserStatusEnum.Disabled || tempUser.UserStatus == UserStatusEnum.Locked)
                    {
                        return BuildCredentialsValidationResult(ResponseCode.CredentialsValidationUserAccountDisabled);
                    }

                    // A null result means the password is usable; any non-null value is a response
                    // code to return as is.
                    var passwordExpiredReason = CheckPasswordExpiration(tempUser);

                    if (passwordExpiredReason != null)
                    {
                        return BuildCredentialsValidationResult(passwordExpiredReason.Value);
                    }

                    try
                    {
                        var externalPartyHandlerForValidation = new ExternalPartyHandlerForValidation();
                        string token = externalPartyHandlerForValidation.SendExternalPartyApiRequestForValidationToken();

                        var result = HandleSuccessLoginActions((INonResidentAdlUser)tempUser);

                        // When the MD5 of the entered password differs from the stored value, the
                        // stored value is overwritten with it, so later comparisons match the
                        // password the directory accepted.
                        if (!MD5WithSalt.GetMD5Encoding(password).Equals(tempUser.Password))
                        {
                            Ioc.X<ICredentialsCommandDataSource>().SetAdlUserPassword(tempUser.Userid, MD5WithSalt.GetMD5Encoding(password));
                        }
                        return result;
                    }
                    catch (Exception e)
                    {
                        // Only a BaseServerException carrying the expired password validation code
                        // is mapped to its own response; any other exception falls through to the
                        // generic Error result below.
                        if (e is BaseServerException && ((BaseServerException)e).Response.Value == ResponseCode.CredentialsValidationExpiredPasswordValidation)
                        {
                            return BuildCredentialsValidationResult(ResponseCode.CredentialsValidationExpiredPasswordValidation);
                        }
                    }
                    return BuildCredentialsValidationResult(ResponseCode.Error);
                }
                catch (Exception ex)
                {
                    // Any exception raised in the directory part is reported as invalid username
                    // or password, the same response as a wrong password.
                    return BuildCredentialsValidationResult(ResponseCode.CredentialsValidationInvalidUsernameOrPassword);
                }
            }
            return BuildCredentialsValidationResult(ResponseCode.CredentialsValidationInvalidUsernameOrPassword);

            #endregion
        }

        /// <summary>
        /// Handles the non resident adl user login.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        [BaseMethodAspect]
        private CredentialsValidationResult HandleNonResidentAdlUserLogin(string password, INonResidentAdlUser user)
        {
            // A null or empty password is refused before the hash is computed.
            if (string.IsNullOrEmpty(password))
            {
                return BuildCredentialsValidationResult(ResponseCode.CredentialsValidationInvalidUsernameOrPassword);
            }

            var inputUserPasswordHash = new SHA256UserPasswordHashGenerator().CalcHashStrMd5(user.Salt.Value, password);

            // Both conditions must hold: the user must be Active and the salted hash must match. A
            // correct password on an inactive account gets the same response as a wrong password.
            if (!(user.UserStatus == UserStatusEnum.Active && user.PasswordHash.Equals(inputUserPasswordHash)))
            {
                return BuildCredentialsValidationResult(ResponseCode.CredentialsValidationInvalidUsernameOrPassword);
            }

            // The two false arguments are passed as they stand. Every status other than Valid is
            // reported as PasswordExpired, whatever the actual reason.
            var passwordStatus = Ioc.X<ICredentialsCommandDataSource>().HandleDynamicPassword(user, this._dynamicAuthenticationManager, false, false);

            if (passwordStatus != DynamicPasswordStatus.Valid)
            {
                return BuildCredentialsValidationResult(ResponseCode.CredentialsValidationPasswordExpired);
            }

            return HandleSuccessLoginActions(user);
        }

        /// <summary>
        /// Checks the password expiration.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        [BaseMethodAspect]
        private ResponseCode? CheckPasswordExpiration(IBaseAdlUser user)
        {
            // The data source returns an integer status. It is compared with ADLEnum values first
            // and with zero last.
            var pwdStatus = Ioc.X<ICredentialsCommandDataSource>().CheckPasswordExpiry(user.Userid);

            if (pwdStatus != (int)ADLEnum.PasswordOK)
            {
                // The specific codes are tested before the positive catch-all, so they keep their
                // own response codes even if their values are positive.
                if (pwdStatus == (int)ADLEnum.NeverChangedPassword)
                {
                    return ResponseCode.CredentialsValidationNeverChangedPassword;
                }
                else if (pwdStatus == (int)ADLEnum.InErrorStatus)
                {
                    return ResponseCode.CredentialsValidationInErrorStatus;
                }
                else if (pwdStatus > 0)
                {
                    return ResponseCode.CredentialsValidationPasswordExpired;
                }
            }

            // Reached for PasswordOK and for any unmatched value that is not positive. For
            // example, a status of -5 that matches no code returns null and counts as usable.
            return null;
        }

        /// <summary>
        /// Handles the success login actions.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        [BaseMethodAspect]
        private CredentialsValidationResult HandleSuccessLoginActions(INonResidentAdlUser user)
        {
            // The success result carries the user id and the officer's identification number, but
            // no token. The officer id is null when the user has no default officer.
            return BuildCredentialsValidationResult(ResponseCode.Success,
                userId: user.Userid,
                token: null,
                officerId: user.DefaultOfficer?.GovernmentIdentificationNumber.GovernmentIdentificationNumberValue
            );
        }


        /// <summary>
        /// This method built response object for ValidateCredentials Method
        /// </summary>
        /// <param name="responseCode">Response.</param>
        /// <param name="userId">Resulting user.</param>
        /// <param name="isOffline">Is this offline user</param>
        /// <param name="token">Resulting token.</param>
        /// <returns></returns>
        [BaseMethodAspect]
        private CredentialsValidationResult BuildCredentialsValidationResult(ResponseCode responseCode, int userId = 0,
            bool isOffline = false, string token = null, string officerId = null)
        {
            // Every field not given falls back to its default, so failure results carry userId 0,
            // isOffline false, and null token and officer id.
            return new CredentialsValidationResult(responseCode, userId, isOffline, token, officerId);
        }

        /// <summary>
        /// This method handles token generation and update.
        /// </summary>
        /// <param name="user">User requesting token</param>
        /// <returns>
        /// Generated Token
        /// </returns>
        [BaseMethodAspect]
        private SessionToken HandleGenerateToken(IBaseAdlUser user)
        {
            // A new TokenGenerator is created on each call. Which overload runs depends on the
            // static type of the argument.
            return new TokenGenerator().GenerateToken(user);
        }

        /// <summary>
        /// This method handles token generation and update.
        /// </summary>
        /// <param name="device">Device requesting token</param>
        /// <returns>
        /// Generated Token
        /// </returns>
        [BaseMethodAspect]
        private SessionToken HandleGenerateToken(IDeviceAdl device)
        {
            return new TokenGenerator().GenerateToken(device);
        }


        /// <summary>
        /// This method handles token generation and update.
        /// By phone registration temp token
        /// </summary>
        /// <param name="registrationAttemptData"></param>
        /// <returns>
        /// Generated Token
        /// </returns>
        [BaseMethodAspect]
        private SessionToken HandleGenerateToken(IPhoneNumberRegistrationAttemptData registrationAttemptData)
        {
            return new TokenGenerator().GenerateToken(registrationAttemptData);
        }

        /// <summary>
        /// Determines whether [is user login allowed] [the specified user].
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>
        ///   <c>true</c> if [is user login allowed] [the specified user]; otherwise, <c>false</c>.
        ///   This method determines if certain types of users are allowed to perform login attempt
        ///   (at the moment, only the following user types are allowed to login: AdlUser, DataAmin,
        ///   BackofficeAdmin, and SystemAdmin)
        /// </returns>
        [BaseMethodAspect]
        private bool IsUserLoginAllowed(IBaseAdlUser user)
        {
            // Compares the exact runtime type, so a subclass of one of the four allowed types is
            // refused.
            var userType = user.GetType();
            return userType == typeof(AdlUser) || userType == typeof(DataAdmin) ||
                   userType == typeof(BackofficeAdmin) || userType == typeof(SystemAdmin);
        }

        #endregion

    }
}
