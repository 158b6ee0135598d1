/*
 * Contract for device data on a panel: listing devices with their statuses, checking labels,
 * serial numbers and device ids, finding free or existing ids, and reading or updating device
 * attributes.
 */
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.Infrastructure.Devices
{
    public interface IDevicesDataManager
    {
        DeviceWithStatusesResult GetDevicesWithStatuses(int panelId, int userRoleId, ResponseCode response, string deviceType, DateTime? lastUpdateTime = null, bool includeDeletedDevices = false);
        bool IsDeviceLabelNameUnique(int panelId, int devicetype, string labeleName);
        bool IsDeviceExist(string serialNumber, int deviceType, int panelId, bool toCurrentPanel, bool isDeleted);
        object UpdateAttribute(string password, string serialNumber, string name);
        int GetAvailableDeviceId(int panelId, int deviceType);
        int GetDeviceId(int panelId, int deviceType);
        /// <summary>
        /// The key is nullable, leaving room to report that no device matches.
        /// </summary>
        int? GetDeviceKeyBySerialNumber(int panelId, string serialNumber, int deviceType, bool isDeleted);
        IList<StateDevice> GetListStateDeviceBySerialNumber(string serialNumber);
        /// <summary>
        /// deviceId is passed by ref, so an implementation may replace the caller's id with another
        /// one.
        /// </summary>
        void CheckAndUpdateDeviceId(string serialNumer, int panelId, int deviceType, ref int deviceId);
        bool IsDeviceIdExist(string serialNumber, int panelId, int deviceId, int deviceType);
        void UpdatDeviceId(string serialNumber, int panelId, int deviceId);
        string GetAttributeValue(string serialNumber, string name, int key);
    }
}
