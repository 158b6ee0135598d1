/*
 * Panel facts carried with account rules: the panel device type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;


public interface IAdlAccountRulesPanelInfo
{
    PanelDeviceTypes PanelDeviceType { get; set; }
}
