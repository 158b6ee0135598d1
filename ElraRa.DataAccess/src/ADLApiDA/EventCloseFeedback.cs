/*
 * Reads every alert close reason row from the database, ordered by code, and copies each into an
 * IAlertCloseReason resolved from the IoC container, returning a new list.
 */
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace ElraRa.DataAccess.ADLApiDA
{
    public class EventCloseFeedback : IEventCloseReasonFeedback
    {
        public List<IAlertCloseReason> GetAlertCloseReason()
        {
            using (var ctx = new HC_DBEntities())
            {
                var reasons = new List<IAlertCloseReason>();
                // ToList loads all rows before the context is disposed; an empty table gives an
                // empty list.
                var closeReasons = ctx.AlertCloseReason.OrderBy(o => o.Code).ToList();

                foreach (var reason in closeReasons)
                {
                    // The concrete type comes from the container registration, not from this
                    // class.
                    IAlertCloseReason alertCloseReason = IocManager.Instance.Resolve<IAlertCloseReason>();
                    alertCloseReason.Code = reason.Code;
                    alertCloseReason.Text = reason.Text;
                    alertCloseReason.Name = reason.Name;
                    alertCloseReason.DescriptionMandatory = reason.IsDescriptionMandatory;
                    reasons.Add(alertCloseReason);
                }
                return reasons;
            }
        }
    }
}
