/*
 * Supplies session token parameters for a device-based authentication provider. The provider type
 * is fixed, the DTO fill and load overrides do nothing, and token validation compares a user's
 * token age against an expiration read from system parameters. ValidateToken calls
 * GetTokenExpirationMinutes on every validation, and that method looks up the TokenExpiration
 * entry through the injected ISystemParametersManager.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Linq;
using ElraRa.Infrastructure.AOP;
using ElraRa.Infrastructure.Constants;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.WithDevice;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.SystemParameters;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartySessionTokenParametersWithDevice : ExternalPartySessionTokenParameters, IExternalPartySessionTokenParametersWithDevice
    {
        /// <summary>
        /// The caller name under which the expiration parameter is looked up, paired with the
        /// default caller identifier.
        /// </summary>
        private const string SystemParametersCallerName = "AuthenticationProviderDeviceAuthorizationParameters";
        private readonly ISystemParametersManager _systemParametersManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="systemParametersManager"> Injected</param>
        public ExternalPartySessionTokenParametersWithDevice(ISystemParametersManager systemParametersManager)
        {
            _systemParametersManager = systemParametersManager;
        }

        /// <summary>
        /// Authentication provider type
        /// </summary>
        public override AuthenticationProviderTypesEnum AuthenticationProvider
        {
            [FullMethodLogging]
            [BaseMethodAspect]
            get
            {
                // Always the same provider value, whatever parameters were loaded.
                return AuthenticationProviderTypesEnum.EvnoliaMoH;
            }
        }

        /// <summary>
        /// Fill session token parameter dto collection
        /// </summary>
        /// <param name="parameters"> Session token parameter dto collection</param>
        [BaseMethodAspect]
        protected override void FillSessionTokenParameterDtoCollection(
            ExternalPartySessionTokenParameterDtoCollection parameters)
        {
        }

        /// <summary>
        /// Load from collection
        /// </summary>
        /// <param name="sessionTokenParameterCollection">  Session token parameter collection</param>
        [BaseMethodAspect]
        public override void LoadFrom(ExternalPartySessionTokenParameterDtoCollection sessionTokenParameterCollection)
        {
        }

        /// <summary>
        /// Validate token
        /// </summary>
        /// <param name="sessionUser"> Session user object</param>
        [BaseMethodAspect]
        public override void ValidateToken(IAdlSessionUser sessionUser)
        {
            // The expiration is read on every call. A value of 0 or less turns the expiry check
            // off.
            int tokenExpirationMinutes = GetTokenExpirationMinutes();
            // For example, an IssueTime of 10:00 with 30 minutes expires at 10:30, so a check at
            // 10:31 throws. The comparison is against DateTime.UtcNow, so IssueTime is treated as
            // UTC.
            if (tokenExpirationMinutes > 0 && sessionUser.IssueTime + TimeSpan.FromMinutes(tokenExpirationMinutes) <
                DateTime.UtcNow)
            {
                // Expiry is reported as an AuthorizationException that carries the
                // expired-password validation response code.
                throw new AuthorizationException("Token Expired")
                    { Response = ResponseCode.CredentialsValidationExpiredPasswordValidation };
            }
        }

        [BaseMethodAspect]
        private int GetTokenExpirationMinutes()
        {
            var systemParameterKey = new SystemParameterData
            {
                SystemParameterKey = new SystemParameterKey
                {
                    CallerIdentifier = SystemParameterKey.CallerIdentifierDefault,
                    CallerName = SystemParametersCallerName
                }
            };

            // Loads every definition for that caller, picks the one whose ParameterKey is
            // 'TokenExpiration' and parses its Value. int.Parse throws if that value is not an
            // integer.
            return
                int.Parse(
                    _systemParametersManager
                        .LoadDefenition(systemParameterKey)
                        .ToList()
                        .Find(x => x.SystemParameterKey.ParameterKey.Equals("TokenExpiration")).Value);
        }
    }
}
