/*
 * Device association type enum declared with no named members.
 */
namespace ElraRa.Infrastructure.Enums.Device
{
    public enum DeviceAssociationTypes
    {
    }
}
