/*
 * A settable data holder for one panel search result, exposed through
 * IPanelsDetailsSearchResultPanelData, with text details, a device type and a communication
 * status, and no logic of its own.
 */
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Enums;

namespace BL.Maintenance.BackOffice
{
    public class PanelsDetailsSearchResultPanelData : IPanelsDetailsSearchResultPanelData
    {
        public int Id { get; set; }
        public string Vendor { get; set; }
        public string Account { get; set; }
        public string SerialNumber { get; set; }
        public string ServicePackage { get; set; }
#nullable enable
        public PanelDeviceTypes PanelDeviceType { get; set; }
        /// <summary>
        /// The `?` annotations mark these four strings as allowed to be null, unlike the strings
        /// declared above.
        /// </summary>
        public string? UserName { get; set; }
        public string? MobilePhoneNumber { get; set; }
        public string? Version { get; set; }
        public string? CommunicationModules { get; set; }
        public CommunicationStatusEnum Status { get; set; }
    }
}
