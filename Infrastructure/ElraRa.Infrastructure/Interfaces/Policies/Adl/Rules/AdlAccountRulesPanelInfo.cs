/*
 * Panel facts kept with an account's rules; it holds only the panel device type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public class AdlAccountRulesPanelInfo : IAdlAccountRulesPanelInfo
{
    public PanelDeviceTypes PanelDeviceType { get; set; }
}
