/*
 * A rule linked to its period through the period's SystemId.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlRuleBaseWithPeriod
{
    IAdlRuleSystemId PeriodId { get; set; }
}
