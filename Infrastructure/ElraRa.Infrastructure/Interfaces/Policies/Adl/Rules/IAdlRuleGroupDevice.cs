/*
 * A rule target: one group or device id, with a flag for which it is.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlRuleGroupDevice
{
    int GroupDeviceId { get; set; }
    bool IsGroup { get; set; }
}
