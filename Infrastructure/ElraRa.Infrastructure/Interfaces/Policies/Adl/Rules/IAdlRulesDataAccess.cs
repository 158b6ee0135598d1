/*
 * Loads an account's rules for a panel, saves them and returns an int, and reads the analytics
 * shape of a panel's rules.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlRulesDataAccess
{
    IAdlAccountRules GetRules(string accountIdentifier, int panelId);

    int SaveRules(IAdlAccountRules accountRules);
    AdlAccountRulesAnalyticsDto GetRulesForOldAnalytics(int panelId);
}
