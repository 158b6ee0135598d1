namespace ElraRa.Infrastructure.Devices
{
    public interface IDevicesDataManager
    {
    }
}
