/*
 * A notification profile's id and name; both factory methods map a row the same way, by column
 * name.
 */
using System.Data;

namespace ElraRa.Infrastructure.Entites
{
    public class NotificationProfile
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public static NotificationProfile GetNotificationProfileFromDataRow(DataRow row) => DataRowMapper.Map<NotificationProfile>(row);

        public static NotificationProfile GetCustomNotificationProfileFromDataRow(DataRow row) => DataRowMapper.Map<NotificationProfile>(row);
    }
}
