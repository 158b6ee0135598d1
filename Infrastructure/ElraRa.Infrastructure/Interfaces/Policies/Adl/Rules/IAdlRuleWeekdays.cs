/*
 * A rule's days of the week, held as one enum value.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;


public interface IAdlRuleWeekdays
{
    AdlRuleDayOfWeekEnum DaysOfWeek { get; set; }
}
