/*
 * One panel's rules and periods, with panel, account and configuration-set identifiers. Rules and
 * periods can be read, or added or updated with an overwrite choice.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlAccountRules
{
    int PanelId { get; set; }
    string AccountIdentifier { get; set; }
    int ConfigurationSetId { get; set; }
    IAdlAccountRulesPanelInfo PanelInfo { get; set; }
    IEnumerable<IAdlRulePeriod> Periods { get; }
    IEnumerable<IAdlRuleBase> Rules { get; }
    void AddOrUpdate(IAdlRulePeriod period, bool overwrite);
    void AddOrUpdate(IAdlRuleBase rule, bool overwrite);
}
