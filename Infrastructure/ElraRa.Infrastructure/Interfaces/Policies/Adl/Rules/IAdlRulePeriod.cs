/*
 * A rule period identified by SystemId: numeric id, name, editable and 24-hour flags, start and
 * end times, and definition type.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;


public interface IAdlRulePeriod : IAdlRuleSystemId
{
    int Id { get; set; }
    string Name { get; set; }
    bool Editable { get; set; }
    bool Is24Hours { get; set; }
    DateTime StartTime { get; set; }
    DateTime EndTime { get; set; }
    AdlRuleDefinitionTypeEnum PeriodDefinitionType { get; set; }
}
