/*
 * Builds one page of a user's notifications. It loads the user's alerts, maps the vendor's event
 * groups named in notificationTypes to EHCP event codes, keeps the alerts with those codes, and
 * applies Skip and Take in memory. It then reads the user's status for each alert on the page and
 * fills IUserNotification instances resolved from the IoC container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.DataAccess
{
    public partial class AlertsDal
    {
        /// <summary>
        /// The user's notifications, newest first, whose event belongs to one of the vendor's event
        /// groups named in notificationTypes; one page as the filter gives it, with the user's status.
        /// </summary>
        private List<IUserNotification> GetNotifications(int userId, List<string> notificationTypes, IItemsFilter itemsFilter)
        {
            // All alerts returned for the user are loaded before filtering, so filtering and
            // paging run in memory.
            var alerts = GetUserNotifications(userId, null, null, null);
            using (var db = new HC_DBEntities())
            {
                // First throws InvalidOperationException when the user id does not exist.
                var vendorId = db.CmsUserTbl.First(o => o.CmsUserId == userId).VendorId;
                // Names are parsed after ToList because Enum.TryParse cannot run in the database;
                // names that are not EHCP_EVENT members are dropped. An empty notificationTypes
                // list gives no codes and so an empty page.
                var eventCodes = db.EventGroupsToEvents
                    .Where(o => o.EventGroup.VendorId == vendorId && notificationTypes.Contains(o.EventGroup.Name))
                    .Select(o => o.EventType.EhcpEvent)
                    .ToList()
                    .Select(o => Enum.TryParse(o, out EHCP_EVENT ehcpEvent) ? (int?)ehcpEvent : null)
                    .Where(o => o.HasValue)
                    .ToList();

                var page = alerts.Where(o => eventCodes.Contains(o.EventCode))
                    .Skip(itemsFilter.Skip)
                    .Take(itemsFilter.Take)
                    .ToList();

                var alertIds = page.Select(o => o.iAlertStatusId).ToList();
                // Statuses are read only for the alert ids on this page. Grouping by
                // NotificationId and taking the first keeps ToDictionary from throwing when one
                // notification has several status rows.
                var statuses = db.UserNotifications
                    .Where(o => o.UserId == userId && alertIds.Contains(o.NotificationId))
                    .ToList()
                    .GroupBy(o => o.NotificationId)
                    .ToDictionary(o => o.Key, o => (UserNotificationStatusTypes)o.First().Status);

                return page.Select(o =>
                {
                    var notification = IocManager.Instance.Resolve<IUserNotification>();
                    notification.NotificationId = o.iAlertStatusId;
                    notification.PanelId = o.iCpId.GetValueOrDefault();
                    notification.Message = o.sAlrt;
                    notification.ServerUtcTime = o.ServerUtcTime;
                    // An alert with no status row for this user gets a null status.
                    notification.Status = statuses.TryGetValue(o.iAlertStatusId, out var status) ? status : null;
                    return notification;
                }).ToList();
            }
        }
    }
}
