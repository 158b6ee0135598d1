/*
 * Builds one update-status record from a DataRow through DataRowMapper.Map.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.States
{
    public class SoftwareUpdateStatus
    {
        public static SoftwareUpdateStatus CreateFromDataRow(DataRow row) => DataRowMapper.Map<SoftwareUpdateStatus>(row);
    }
}
