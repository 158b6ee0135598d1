using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Events.ECOP.Protocol.Events
{
    /// <summary>
    /// The header of an ECOP event: the type of the device that sent it.
    /// </summary>
    public class ECOPEventHeader
    {
        public DeviceType DeviceType { get; set; }
    }
}
