/*
 * Settable data holder for a panel: account, identifiers, phone numbers, install notes, feature
 * flags, time zone and device type. Account is a string. FirstStepCountTime is the only nullable
 * member, and CommunicationInterfaces starts null, so readers must null-check it.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Obsolete.InternalApi
{
    public class PanelInternalApi
    {
        public string Account { get; set; }
        public int CpId { get; set; }
        public string Name { get; set; }
        public string SimNum { get; set; }
        public string DTMFCode { get; set; }
        public string SerialNum { get; set; }
        public string SerialNumCustomer { get; set; }
        public string InstallNotes { get; set; }
        public bool HasPets { get; set; }
        public bool SupportActiveService { get; set; }
        public bool EnableActiveService { get; set; }
        public DateTime? FirstStepCountTime { get; set; }
        public bool AllowEmergencyCallModifications { get; set; }
        public string LandlineNumber { get; set; }
        public string[] CommunicationInterfaces { get; set; }
        public string TimeZone { get; set; }
        public PanelDeviceTypes DeviceType { get; set; }
    }
}
