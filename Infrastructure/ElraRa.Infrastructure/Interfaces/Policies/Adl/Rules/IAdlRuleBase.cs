/*
 * The core of a panel rule: SystemId identity, numeric id, name, editable and enabled flags,
 * read-only logical type, and definition type.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;


public interface IAdlRuleBase : IAdlRuleSystemId
{
    int Id { get; set; }
    string Name { get; set; }
    bool Editable { get; set; }
    bool Enabled { get; set; }
    AdlRuleTypeEnum LogicalRuleType { get; }
    AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
}
