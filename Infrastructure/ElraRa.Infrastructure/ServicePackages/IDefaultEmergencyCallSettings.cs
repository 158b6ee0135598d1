/*
 * Emergency-call defaults: whether calling is enabled, the phone number, and whether it may be
 * modified.
 */
namespace ElraRa.Infrastructure.ServicePackages;

public interface IDefaultEmergencyCallSettings
{
    bool EnableCall { get; set; }
    string EmergencyPhoneNumber { get; set; }
    bool AllowEmergencyPhoneModifications { get; set; }
}
