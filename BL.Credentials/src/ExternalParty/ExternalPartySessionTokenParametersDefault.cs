/*
 * Session token parameters for the default provider, which carry no parameters of their own and
 * whose validation rejects tokens older than a configured number of days. The expiry period is
 * read from the settings handler on first use and then cached in a static field that all instances
 * share.
 */
using System;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Default;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartySessionTokenParametersDefault : ExternalPartySessionTokenParameters, IExternalPartySessionTokenParametersDefault
    {
        /// <summary>
        /// Null until the first read; after that, later instances reuse the cached value without
        /// asking their own settings handler.
        /// </summary>
        private static int? _sessionTokenExpirationDays = null;
        private readonly IAdlSettingsHandler _settingsHandler;
        private static readonly object Locker = new object();

        public ExternalPartySessionTokenParametersDefault(IAdlSettingsHandler settingsHandler)
        {
            _settingsHandler = settingsHandler;
        }

        public override AuthenticationProviderTypesEnum AuthenticationProvider
        {
            get { return AuthenticationProviderTypesEnum.Default; }
        }

        protected override void FillSessionTokenParameterDtoCollection(ExternalPartySessionTokenParameterDtoCollection parameters)
        {

        }

        public override void LoadFrom(ExternalPartySessionTokenParameterDtoCollection sessionTokenParameterCollection)
        {

        }

        public override void ValidateToken(IAdlSessionUser sessionUser)
        {
            // Example: a token issued at day 0 with 30 expiry days fails once UTC now passes day
            // 30; exactly day 30 still passes because the comparison is strict.
            if (sessionUser.IssueTime + TimeSpan.FromDays(SessionTokenExpirationDays) < DateTime.UtcNow)
            {
                throw new AuthorizationException("Token Expired") { Response = JsonEntities.ResponseCode.CredentialsSessionTokenExpired };
            }
        }

        private int SessionTokenExpirationDays
        {
            get
            {
                // Holding the lock makes check-then-load one step, so concurrent first callers
                // load the setting once.
                lock (Locker)
                {
                    if (!_sessionTokenExpirationDays.HasValue)
                    {
                        _sessionTokenExpirationDays = _settingsHandler.GetSessionTokenExpirationDays();
                    }

                    return _sessionTokenExpirationDays.Value;
                }
            }
        }
    }
}
