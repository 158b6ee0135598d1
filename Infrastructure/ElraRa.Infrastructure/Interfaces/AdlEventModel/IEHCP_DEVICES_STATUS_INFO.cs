/*
 * Contract that carries a collection of device status logs in DeviceStatusList.
 */
namespace ElraRa.Infrastructure.Interfaces.AdlEventModel
{
    public interface IEHCP_DEVICES_STATUS_INFO
    {
        DeviceStatusLogCollection DeviceStatusList { get; set; }
    }
}
