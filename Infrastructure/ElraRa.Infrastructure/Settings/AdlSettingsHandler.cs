/*
 * Reads the session-token lifetime through the system parameters manager and wraps the vendor's
 * user policies in a settings object. Neither value is cached here, so each call reaches its
 * source again.
 */
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.SystemParameters;

namespace ElraRa.Infrastructure.Settings
{
    /// <summary>
    /// ADL settings: the session-token lifetime from the system parameters, the vendor's user limits from its policies.
    /// </summary>
    public class AdlSettingsHandler : IAdlSettingsHandler
    {
        /// <summary>
        /// Built with caller name SessionTokenParameters and the default caller identifier, so it
        /// prints as SessionTokenParameters/default/SessionTokenExpirationDays in the error
        /// message.
        /// </summary>
        public static readonly SystemParameterKey SessionTokenExpirationDaysKey = new SystemParameterKey("SessionTokenExpirationDays", "SessionTokenParameters");
        private readonly ISystemParametersManager _systemParametersManager;
        private readonly IConfigurationPoliciesDataAccess _configurationPoliciesDataAccess;

        public AdlSettingsHandler(ISystemParametersManager systemParametersManager, IConfigurationPoliciesDataAccess configurationPoliciesDataAccess)
        {
            _systemParametersManager = systemParametersManager;
            _configurationPoliciesDataAccess = configurationPoliciesDataAccess;
        }

        public int GetSessionTokenExpirationDays()
        {
            // When Get reports no value there is no fallback: callers get a BaseServerException
            // carrying ResponseCode.InternalError.
            if (!_systemParametersManager.Get(SessionTokenExpirationDaysKey, out int days))
            {
                throw new BaseServerException($"Missing system parameter {SessionTokenExpirationDaysKey}") { Response = ResponseCode.InternalError };
            }

            return days;
        }

        public IAdlVendorConfigurationSettings GetVendorConfigurationSettings(int vendorId)
        {
            // Each call builds a new settings object from the vendor's user policies.
            return new AdlVendorConfigurationSettings(_configurationPoliciesDataAccess.GetUserPoliciesForVendor(vendorId));
        }
    }
}
