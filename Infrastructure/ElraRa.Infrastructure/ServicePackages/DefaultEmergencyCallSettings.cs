/*
 * Settable implementation of IDefaultEmergencyCallSettings: the call switch, the number and the
 * modification permission.
 */
namespace ElraRa.Infrastructure.ServicePackages;

public class DefaultEmergencyCallSettings : IDefaultEmergencyCallSettings
{
    public bool EnableCall { get; set; }
    public string EmergencyPhoneNumber { get; set; }
    public bool AllowEmergencyPhoneModifications { get; set; }
}
