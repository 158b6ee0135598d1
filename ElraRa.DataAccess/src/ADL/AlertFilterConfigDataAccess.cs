/*
 * Reads every row of the AlertFilterConfiguration table and copies its fields into an
 * IAlertIntervalConfig resolved from the IoC container, returning them as a list. The database
 * context is opened and disposed within this one call.
 */
using ElraRa.DataAccess.ADLDbModel;
using System.Collections.Generic;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.DataAccess.ADL
{
    public class AlertFilterConfigDataAccess : IAlertFilterConfigDataAccess
    {
        public IList<IAlertIntervalConfig> GetAlertIntervalConfiguration()
        {
            List<IAlertIntervalConfig> alertInterval = new List<IAlertIntervalConfig>();
            using (HC_DBEntities objHC_DBEntities = new HC_DBEntities())
            {
                foreach (var item in objHC_DBEntities.AlertFilterConfiguration)
                {
                    IAlertIntervalConfig config = IocManager.Instance.Resolve<IAlertIntervalConfig>();
                    config.DeviceType = item.DeviceType;
                    // The stored number is cast straight to EHCP_EVENT, so a value with no
                    // matching member still casts without error.
                    config.NotificationType = (EHCP_EVENT)item.NotificationType;
                    config.ServiceType = item.ServiceType;
                    config.VendorId = item.VendorId;
                    config.Interval = item.Interval;
                    alertInterval.Add(config);
                }
            }
            // An empty table yields an empty list, not null.
            return alertInterval;
        }
    }
}
