using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

/// <summary>A panel rule of one type; it carries every setting a stored rule row holds, so a read rule is saved again unchanged.</summary>
public class AdlRule : IAdlRuleBase, IAdlRuleBaseWithPeriod, IAdlRuleWeekdays, IAdlRuleMaxDetections, IAdlRuleDuration, IAdlRuleGroupDevice, IAdlRuleGroupDeviceList, IAdlRuleDelay
{
    public AdlRule(AdlRuleTypeEnum logicalRuleType)
    {
        LogicalRuleType = logicalRuleType;
    }

    public Guid SystemId { get; set; }
    public int Id { get; set; }
    public string Name { get; set; }
    public bool Editable { get; set; }
    public bool Enabled { get; set; }
    public AdlRuleTypeEnum LogicalRuleType { get; }
    public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
    public IAdlRuleSystemId PeriodId { get; set; }
    public AdlRuleDayOfWeekEnum DaysOfWeek { get; set; }
    public int NumOfDetectionsValue { get; set; }
    public int DurationValue { get; set; }
    public int GroupDeviceId { get; set; }
    public int[] GroupDeviceList { get; set; }
    public bool IsGroup { get; set; }
    public int DelayValue { get; set; }
}
