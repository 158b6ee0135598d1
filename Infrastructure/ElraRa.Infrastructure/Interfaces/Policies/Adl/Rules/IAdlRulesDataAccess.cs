namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlRulesDataAccess
{
}
