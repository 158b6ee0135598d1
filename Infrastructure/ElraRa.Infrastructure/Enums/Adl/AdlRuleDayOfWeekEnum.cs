/*
 * Rule weekday enum marked [Flags] for bitwise combination, with no named members.
 */
namespace ElraRa.Infrastructure.Enums.Adl;

[Flags]
public enum AdlRuleDayOfWeekEnum
{
}
