/*
 * Wraps the notification-profile stored procedures on the inherited DatabaseConnector. List reads
 * map each returned row through a static factory on its entity type, and update or reset calls
 * return nothing. One helper, which needs no database, flattens a user's panel notification
 * settings into a compact "group:methods;…" string.
 */
using System.Collections.Generic;
using System.Data;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;

namespace ElraRa.DataAccess
{
    public class NotificationProfileDataAccess : BaseDatabaseObject
    {
        public IList<NotificationProfile> GetNotificationProfiles()
        {
            var result = new List<NotificationProfile>();

            var notificationProfileTable = DatabaseConnector.ExecuteDataTable("uspGetBSNotificationProfiles");

            foreach (DataRow notificationProfile in notificationProfileTable.Rows)
            {
                result.Add(NotificationProfile.GetNotificationProfileFromDataRow(notificationProfile));
            }
            return result;
        }

        public IList<NotificationProfile> GetCustomNotificationProfiles(ProductFamilyEnum productFamily)
        {
            var result = new List<NotificationProfile>();

            // The enum is handed to the connector as it is, with no cast to int, unlike other
            // callers in this assembly.
            var notificationProfileTable = DatabaseConnector.ExecuteDataTable("uspGetNotificationsProfiles", productFamily);

            foreach (DataRow notificationProfile in notificationProfileTable.Rows)
            {
                result.Add(NotificationProfile.GetCustomNotificationProfileFromDataRow(notificationProfile));
            }
            // Custom profiles use GetCustomNotificationProfileFromDataRow instead of the mapper
            // used for standard profiles.
            return result;

        }

        public IList<NotificationMethods> GetNotificationMethods()
        {
            var result = new List<NotificationMethods>();

            var notificationMethodsTable = DatabaseConnector.ExecuteDataTable("uspGetNotificationMethods");

            foreach (DataRow notificationProfileMethod in notificationMethodsTable.Rows)
            {
                result.Add(NotificationMethods.GetNotificationMethods(notificationProfileMethod));
            }
            return result;
        }

        public void UpdateNotificationsProfile(int id, string name)
        {
            DatabaseConnector.ExecuteNonQuery("uspUpdateNotificationProfile", id, name);
        }

        public IList<NotificationProfileEvent> GetNotificationProfileEvents(int profileId)
        {
            var result = new List<NotificationProfileEvent>();

            var notificationProfileEventsTable = DatabaseConnector.ExecuteDataTable("uspGetNotificationProfileEvents", profileId);

            foreach (DataRow notificationProfileEvent in notificationProfileEventsTable.Rows)
            {
                result.Add(NotificationProfileEvent.GetDataRow(notificationProfileEvent));
            }
            return result;
        }

        /// <summary>
        /// The three channel flags are passed as strings.
        /// </summary>
        public void UpdatedNotificationProfileEvents(int profileId, string eventCode, string isSms, string isPush, string isEmail)
        {
            DatabaseConnector.ExecuteNonQuery("uspUpdatedNotificationProfileEvents", profileId, eventCode, isSms, isPush, isEmail);
        }

        public void ResetNotificationProfileEvents()
        {
            // Takes no arguments, so the reset is not limited to a single profile.
            DatabaseConnector.ExecuteNonQuery("uspResetNotificationProfileEvents");
        }

        public IList<PanelUserNotificationSettings> GetPanelUserNotificationSettings(string email, int panelId)
        {
            var result = new List<PanelUserNotificationSettings>();

            // The settings are looked up by both the user's email and the panel id.
            var panelNotificationSettingsTable = DatabaseConnector.ExecuteDataTable("uspGetPanelUserNotificationSettings", email, panelId);
            foreach (DataRow notificationPanelSettings in panelNotificationSettingsTable.Rows)
            {
                result.Add(PanelUserNotificationSettings.GetPanelUserNotificationSettings(notificationPanelSettings));
            }
            return result;
        }

        /// <summary>
        /// Null input gives null, while an empty list gives an empty string.
        /// </summary>
        public string GetPanelUserNotificationSettingsAsString(IList<PanelUserNotificationSettings> settings)
        {
            if (settings == null)
            {
                return null;
            }
            // init
            var notificationSettingString = string.Empty;
            // Maps each event-group id to its distinct notification-method ids, kept in the order
            // they first appear.
            var dic = new Dictionary<int, List<int>>();
            foreach (var setting in settings)
            {
                // add to the dictionary
                var eventGroup = setting.EventGroupTypeId;
                var method = setting.NotificationMethodsId;
                // check the key
                if (dic.ContainsKey(eventGroup))
                {
                    // A method already listed for the group is skipped, so repeated settings do
                    // not duplicate it.
                    if (!(dic[eventGroup].Exists(o => o == method)))
                    {
                        dic[eventGroup].Add(method);
                    }
                }
                else
                {
                    // add to dictionary
                    dic.Add(eventGroup, new List<int>() { method });
                }
            }
            // create the string
            // init list
            var records = new List<string>();
            foreach (KeyValuePair<int, List<int>> pair in dic)
            {
                // For example, settings (1,2), (1,3), (4,2) and (1,2) build {1:[2,3], 4:[2]},
                // which gives "1:2,3" and "4:2".
                records.Add(string.Format("{0}:{1}", pair.Key, string.Join(",", pair.Value)));
            }
            // The records are joined with ";" to give "1:2,3;4:2"; groups appear in the
            // dictionary's enumeration order.
            notificationSettingString = string.Join(";", records);            

            return notificationSettingString;
        }
    }
}
