/*
 * An ECOP event with one device's firmware report: its id and an integer device type, then the
 * application, boot, memory map and RF module version parts, all held as strings. The sending
 * device's type comes from the inherited header.
 */
namespace LORRITOR.Bumblebee.Events.ECOP.Protocol.Events
{
    /// <summary>
    /// A device of the panel reports its firmware versions.
    /// </summary>
    public class ECOPDeviceNewFirmwareVersion : ECOPEvent
    {
        public int DeviceId { get; set; }
        public int ActualDeviceType { get; set; }
        public string Hardware { get; set; }
        public string MajorApplication { get; set; }
        public string MinorApplication { get; set; }
        public string MainBuild { get; set; }
        public string MajorBoot { get; set; }
        public string MinorBoot { get; set; }
        public string MainBootBuild { get; set; }
        public string MemoryMap { get; set; }
        public string CurrentVersion { get; set; }
        public string RfHardware { get; set; }
        public string RfMajor { get; set; }
        public string RfMinor { get; set; }
        public string RfBuild { get; set; }
        public string RfMemoryMap { get; set; }
    }
}
