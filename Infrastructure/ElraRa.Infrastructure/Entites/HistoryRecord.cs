/*
 * A history record built from a DataRow by matching column names.
 */
using System.Data;

namespace ElraRa.Infrastructure.Entites
{
    public class HistoryRecord
    {
        public static HistoryRecord GetStateDeviceFromDataRow(DataRow row) => DataRowMapper.Map<HistoryRecord>(row);
    }
}
