/*
 * A link to a related device, together with the kind of association.
 */
using ElraRa.Infrastructure.Enums.Device;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public interface IDeviceAssociation
    {
        DeviceAssociationTypes AssociationType { get; set; }
        IDeviceAdl RelatedDevice { get; set; }
    }
}
