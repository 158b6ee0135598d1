using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Events.ECOP.Protocol.Events
{
    /// <summary>
    /// A device of the panel reports its diagnostic information.
    /// </summary>
    public class EcopDeviceDiagnosticInformationEvent : ECOPEvent
    {
        public FamilyDeviceType DeviceSubType { get; set; }
        public int DeviceId { get; set; }
        public string DiagnosticInformation { get; set; }
    }
}
