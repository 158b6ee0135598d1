/*
 * Default installation values for a device, each nullable: activity device, room, label, IsIpd
 * flag and family.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelDefaultInstallationData
    {
        int? ActivityDeviceId { get; set; }
        int? DeviceRoomId { get; set; }
        string Label { get; set; }
        bool? IsIpd { get; set; }
        int? DeviceFamily { get; set; }
    }
}
