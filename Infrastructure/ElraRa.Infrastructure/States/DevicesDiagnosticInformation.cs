/*
 * Builds one diagnostic record from a DataRow through DataRowMapper.Map; no other members are
 * declared.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.States
{
    public class DevicesDiagnosticInformation
    {
        public static DevicesDiagnosticInformation CreateFromDataRow(DataRow row) => DataRowMapper.Map<DevicesDiagnosticInformation>(row);
    }
}
