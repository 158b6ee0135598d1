/*
 * A rule setting that carries an integer duration value.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlRuleDuration
{
    int DurationValue { get; set; }
}
