/*
 * Base of the alarm and account dispatchers; Init hands a dispatcher its configuration parameter
 * groups.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public interface IAffiliatedRequestDispatcher
    {
        void Init(IAffiliatedConfigurationParametersGroups affiliatedConfigurationParameters);
    }
}
