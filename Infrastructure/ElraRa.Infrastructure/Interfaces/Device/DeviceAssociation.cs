/*
 * Links a device to a related IDeviceAdl and records the kind of association between them.
 */
using ElraRa.Infrastructure.Enums.Device;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public class DeviceAssociation : IDeviceAssociation
    {
        public DeviceAssociationTypes AssociationType { get; set; }
        public IDeviceAdl RelatedDevice { get; set; }
    }
}
