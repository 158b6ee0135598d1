/*
 * Endpoint settings for the account operations. Set, get, delete, deactivate, activate and create
 * each have plain request parameters, and AccountToken uses the token variant, which adds a user
 * name, password and grant type.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public interface IAffiliatedConfigurationParametersGroupsAccount
    {
        IAffiliatedConfigurationRequestParameters AffiliatedConfigurationAccountSet { get; set; }
        IAffiliatedConfigurationRequestParameters AffiliatedConfigurationAccountGet { get; set; }
        IAffiliatedConfigurationRequestParameters AffiliatedConfigurationDeleteAccount { get; set; }
        IAffiliatedConfigurationRequestParameters AffiliatedConfigurationDeactivateAccount { get; set; }
        IAffiliatedConfigurationRequestParameters AffiliatedConfigurationActivateAccount { get; set; }
        IAffiliatedConfigurationRequestParameters AffiliatedConfigurationCreateAccount { get; set; }
        /// <summary>
        /// Token settings add credentials and a grant type on top of the common client id, content
        /// type, method and URL.
        /// </summary>
        IAffiliatedConfigurationRequestTokenParameters AffiliatedConfigurationAccountToken { get; set; }
    }
}
