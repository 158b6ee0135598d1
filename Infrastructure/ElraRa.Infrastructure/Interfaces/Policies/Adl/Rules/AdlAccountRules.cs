/*
 * Keeps one panel's periods and rules in private lists that callers read as sequences and change
 * only through AddOrUpdate. The panel id, account identifier, configuration-set id and panel info
 * sit beside them.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

/// <summary>A panel's rules and periods, each kept once per SystemId.</summary>
public class AdlAccountRules : IAdlAccountRules
{
    private readonly List<IAdlRulePeriod> _periods = new List<IAdlRulePeriod>();
    private readonly List<IAdlRuleBase> _rules = new List<IAdlRuleBase>();

    public int PanelId { get; set; }
    public string AccountIdentifier { get; set; }
    public int ConfigurationSetId { get; set; }
    public IAdlAccountRulesPanelInfo PanelInfo { get; set; }
    public IEnumerable<IAdlRulePeriod> Periods => _periods;
    public IEnumerable<IAdlRuleBase> Rules => _rules;

    public void AddOrUpdate(IAdlRulePeriod period, bool overwrite) => AddOrUpdate(_periods, period, overwrite);

    public void AddOrUpdate(IAdlRuleBase rule, bool overwrite) => AddOrUpdate(_rules, rule, overwrite);

    /// <summary>
    /// Finds the first entry with the same SystemId. If there is none, the item is appended; a
    /// match is replaced in place only when overwrite is true, otherwise the new item is dropped.
    /// For example, ids [A,B] plus B′ stay [A,B], or become [A,B′] when overwriting.
    /// </summary>
    private static void AddOrUpdate<T>(List<T> items, T item, bool overwrite) where T : IAdlRuleSystemId
    {
        var index = items.FindIndex(o => o.SystemId == item.SystemId);
        if (index < 0)
            items.Add(item);
        else if (overwrite)
            items[index] = item;
    }
}
