/*
 * Endpoint settings for alarms, for heartbeats, and for the token these use, the token using the
 * variant that adds credentials and a grant type.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public interface IAffiliatedConfigurationParametersGroupsAlarm
    {
        IAffiliatedConfigurationRequestParameters AffiliatedConfigurationAlarm { get; set; }
        IAffiliatedConfigurationRequestParameters AffiliatedConfigurationAlarmHb { get; set; }
        IAffiliatedConfigurationRequestTokenParameters AffiliatedConfigurationAlarmToken { get; set; }
    }
}
