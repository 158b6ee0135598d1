/*
 * An ECOP event with the panel's own firmware report, every field a string. It holds the release
 * number and panel type, the hardware, and major and minor pairs for the application, boot, update
 * loader, master loader, system file and security algorithms. It also holds the application and
 * customer ids, the current version and the RF module parts. It has no device id; the sender's
 * device type comes from the inherited header.
 */
namespace LORRITOR.Bumblebee.Events.ECOP.Protocol.Events
{
    /// <summary>
    /// The panel reports its firmware versions.
    /// </summary>
    public class ECOPNewFirmwareVersion : ECOPEvent
    {
        public string ReleaseNumber { get; set; }
        public string PanelType { get; set; }
        public string Hardware { get; set; }
        public string MajorApplication { get; set; }
        public string MinorApplication { get; set; }
        public string MemoryMap { get; set; }
        public string MajorBoot { get; set; }
        public string MinorBoot { get; set; }
        public string MajorUpadateLoader { get; set; }
        public string MinorUpdateLoader { get; set; }
        public string MajorMasterLoader { get; set; }
        public string MinorMasterLoader { get; set; }
        public string SystemFileMajor { get; set; }
        public string SystemFileMinor { get; set; }
        public string SecAlgsMajor { get; set; }
        public string SecAlgsMinor { get; set; }
        public string ApplicationId { get; set; }
        public string CustomerId { get; set; }
        public string CurrentVersion { get; set; }
        public string RfHardware { get; set; }
        public string RfMajor { get; set; }
        public string RfMinor { get; set; }
        public string RfBuild { get; set; }
        public string RfMemoryMap { get; set; }
    }
}
