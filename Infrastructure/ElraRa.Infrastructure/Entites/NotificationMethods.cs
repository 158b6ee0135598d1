/*
 * Notification methods built from a DataRow by matching column names.
 */
using System.Data;

namespace ElraRa.Infrastructure.Entites
{
    public class NotificationMethods
    {
        public static NotificationMethods GetNotificationMethods(DataRow row) => DataRowMapper.Map<NotificationMethods>(row);
    }
}
