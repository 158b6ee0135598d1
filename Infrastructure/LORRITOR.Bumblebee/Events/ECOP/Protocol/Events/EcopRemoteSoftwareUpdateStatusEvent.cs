/*
 * One update step as integer codes: status, error and retry numbers, the file id split into
 * device, application and hardware codes, and the step. It also has its own DeviceType, separate
 * from the header's.
 */
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Events.ECOP.Protocol.Events
{
    /// <summary>
    /// The panel reports a step of a remote software update.
    /// </summary>
    public class EcopRemoteSoftwareUpdateStatusEvent : ECOPEvent
    {
        public int UpdateStatus { get; set; }
        public int ErrorNumber { get; set; }
        public int RetryNumber { get; set; }
        public int FileIdDeviceType { get; set; }
        public int FileIdApplicationType { get; set; }
        public int FileIdHardwareType { get; set; }
        public int UpdateStep { get; set; }
        public DeviceType DeviceType { get; set; }
        public int DeviceId { get; set; }
        public string Command { get; set; }
    }
}
