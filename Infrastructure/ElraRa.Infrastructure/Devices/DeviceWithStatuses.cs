/*
 * A device with its deleted flag, built from a DataRow by matching column names.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Devices
{
    public class DeviceWithStatuses
    {
        public bool IsDeleted { get; set; }

        public static DeviceWithStatuses GetDeviceFromDataRow(DataRow row) => DataRowMapper.Map<DeviceWithStatuses>(row);
    }
}
