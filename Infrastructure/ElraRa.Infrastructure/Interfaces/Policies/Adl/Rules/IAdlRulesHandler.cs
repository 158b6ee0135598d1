/*
 * Saves the rules of one account and panel, given both identifiers.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesHandler
    {
        void SaveRulesForAccount(string accountIdentifier, int panelId);
    }
}
