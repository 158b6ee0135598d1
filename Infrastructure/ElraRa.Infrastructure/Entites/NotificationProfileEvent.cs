using System.Data;

namespace ElraRa.Infrastructure.Entites
{
    /// <summary>
    /// Built from a DataRow through DataRowMapper.Map.
    /// </summary>
    public class NotificationProfileEvent
    {
        public static NotificationProfileEvent GetDataRow(DataRow row) => DataRowMapper.Map<NotificationProfileEvent>(row);
    }
}
