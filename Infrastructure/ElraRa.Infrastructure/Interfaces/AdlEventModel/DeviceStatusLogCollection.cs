/*
 * A list of device status logs tagged with one int LogType.
 */
namespace ElraRa.Infrastructure.Interfaces.AdlEventModel
{
    public class DeviceStatusLogCollection : List<IDeviceStatusLog>
    {
        public int LogType { get; set; }
    }
}
