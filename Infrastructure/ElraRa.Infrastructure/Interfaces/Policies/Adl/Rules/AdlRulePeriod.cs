/*
 * A rule period identified by SystemId, with a numeric id, name, editable flag, 24-hour flag,
 * start and end times, and definition type.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public class AdlRulePeriod : IAdlRulePeriod
{
    public Guid SystemId { get; set; }
    public int Id { get; set; }
    public string Name { get; set; }
    public bool Editable { get; set; }
    public bool Is24Hours { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
    public AdlRuleDefinitionTypeEnum PeriodDefinitionType { get; set; }
}
