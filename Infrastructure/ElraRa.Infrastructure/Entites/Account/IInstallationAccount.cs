/*
 * Contract for an installation account: customer name, address, phones and notes, and the panel it
 * is bound to, with its serial number, device type, firmware and communication modules. It also
 * holds service provider, service package and active-service settings. Every member is read-write.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.PanelInformation;

namespace ElraRa.Infrastructure.Entites.Account
{
    public interface IInstallationAccount
    {
        string AccountNumber { get; set; }
        string Name { get; set; }
        string Address { get; set; }
        string HomePhone { get; set; }
        string InstallationNotes { get; set; }
        string SimNumber { get; set; }
        string LandlineNumber { get; set; }
        IPanelConfigurationCommunicationModule CommunicationModules { get; set; }
        int PanelId { get; set; }
        bool HasPets { get; set; }
        string PanelSerialNumber { get; set; }
        string ServiceProviderSerialNumber { get; set; }
        /// <summary>
        /// Nullable, so an account may have no DTMF code.
        /// </summary>
        int? DTMFCode { get; set; }
        string TimeZone { get; set; }
        string ServiceProviderAccountNumber { get; set; }
        bool IsReadOnly { get; set; }
        bool SupportActiveService { get; set; }
        bool EnableActiveService { get; set; }
        bool AllowEmergencyPhoneModifications { get; set; }
        string ServicePackageCode { get; set; }
        PanelDeviceTypes DeviceType { get; set; }
        string FirmwareVersion { get; set; }
    }
}
