/*
 * Pairs an event group type id with a notification methods id, read from a DataRow by column name.
 */
using System.Data;

namespace ElraRa.Infrastructure.Entites
{
    public class PanelUserNotificationSettings
    {
        public int EventGroupTypeId { get; set; }
        public int NotificationMethodsId { get; set; }

        public static PanelUserNotificationSettings GetPanelUserNotificationSettings(DataRow row) => DataRowMapper.Map<PanelUserNotificationSettings>(row);
    }
}
