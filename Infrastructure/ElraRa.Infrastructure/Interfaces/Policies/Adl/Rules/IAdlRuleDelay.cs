/*
 * A rule setting that carries an integer delay value.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlRuleDelay
{
    int DelayValue { get; set; }
}
