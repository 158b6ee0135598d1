/*
 * Groups the request settings for each call to the affiliated service: alarm, alarm heartbeat, and
 * account get, set, create, delete, activate and deactivate. Each group carries a client id,
 * content type, method and URL.
 */
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;

namespace ElraRa.Infrastructure.Communication.Affiliated
{
    public class AffiliatedConfigurationParametersGroups : IAffiliatedConfigurationParametersGroups
    {
        public IAffiliatedConfigurationRequestParameters AffiliatedConfigurationAlarm { get; set; }
        public IAffiliatedConfigurationRequestParameters AffiliatedConfigurationAlarmHb { get; set; }
        public IAffiliatedConfigurationRequestParameters AffiliatedConfigurationAccountSet { get; set; }
        public IAffiliatedConfigurationRequestParameters AffiliatedConfigurationAccountGet { get; set; }
        public IAffiliatedConfigurationRequestParameters AffiliatedConfigurationDeleteAccount { get; set; }
        public IAffiliatedConfigurationRequestParameters AffiliatedConfigurationDeactivateAccount { get; set; }
        public IAffiliatedConfigurationRequestParameters AffiliatedConfigurationActivateAccount { get; set; }
        public IAffiliatedConfigurationRequestParameters AffiliatedConfigurationCreateAccount { get; set; }
        /// <summary>
        /// The two token groups use the token parameters type, which adds a user name, password and
        /// grant type.
        /// </summary>
        public IAffiliatedConfigurationRequestTokenParameters AffiliatedConfigurationAlarmToken { get; set; }
        public IAffiliatedConfigurationRequestTokenParameters AffiliatedConfigurationAccountToken { get; set; }
    }
}
