/*
 * A device with a fault: its id, type and label, plus tamper, open and supervision-lost flags.
 */
namespace ElraRa.Infrastructure.Entites
{
    public class FaultDevice
    {
        public int DeviceId { get; set; }
        public int DeviceType { get; set; }
        public string Label { get; set; }
        public bool IsTamper { get; set; }
        public bool IsOpen { get; set; }
        public bool IsSupervisionLost { get; set; }
    }
}
