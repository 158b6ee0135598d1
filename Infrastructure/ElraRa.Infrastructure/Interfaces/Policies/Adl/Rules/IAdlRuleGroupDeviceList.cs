/*
 * A rule target: a list of group or device ids, with a flag for which they are.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlRuleGroupDeviceList
{
    int[] GroupDeviceList { get; set; }
    bool IsGroup { get; set; }
}
