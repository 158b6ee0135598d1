/*
 * Endpoint settings for a token call, which add a user name, password and grant type to the common
 * request parameters.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;

public interface IAffiliatedConfigurationRequestTokenParameters : IAffiliatedConfigurationRequestParameters
{
    string UserName { get; set; }
    string Password { get; set; }
    string GrantType { get; set; }
}
