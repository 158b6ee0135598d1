namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;

public interface IAffiliatedConfigurationDataAccess
{
}
