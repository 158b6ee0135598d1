/*
 * A device state built from a DataRow by matching column names.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Devices
{
    public class StateDevice
    {
        public static StateDevice GetStateDeviceFromDataRow(DataRow row) => DataRowMapper.Map<StateDevice>(row);
    }
}
