/*
 * A bare SystemId holder, usable as a rule's PeriodId reference.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public class AdlRuleSystemId : IAdlRuleSystemId
{
    public Guid SystemId { get; set; }
}
