using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Events.ECOP.Protocol.Events
{
    /// <summary>
    /// An event from an ECOP panel.
    /// </summary>
    public class ECOPEvent
    {
        public ECOPEventHeader Header { get; set; }

        public DeviceType GetDeviceType()
        {
            return Header.DeviceType;
        }
    }
}
