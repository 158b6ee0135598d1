/*
 * Records one discarded alert as a new row, written at once, holding its text, raw message, panel
 * id and both local and UTC times from the server and the panel.
 */
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Alerts;
using System;
using System.Transactions;

namespace ElraRa.DataAccess
{
    public class AlertHandlerDiscardedAlertsDal : IAlertHandlerDiscardedAlertsDal
    {
        public void SaveDiscardedAlert(int cpId, DateTime serverDateTime, DateTime serverUtcDateTime, DateTime panelDateTime, DateTime panelUtcDateTime, string alertText, string rawMessage)
        {
            using (var dbEntity = new HC_DBEntities())
            {
                dbEntity.AlertHandlerDiscardedAlerts.Add(new AlertHandlerDiscardedAlerts
                {
                    AlertText = alertText,
                    ServerTime = serverDateTime,
                    ServerUtcTime = serverUtcDateTime,
                    PanelTime = panelDateTime,
                    PanelUtcTime = panelUtcDateTime,
                    CpId = cpId,
                    RawMessage = rawMessage
                });

                // Saves in a context opened only for this call, so each call commits its own
                // single row.
                dbEntity.SaveChanges();
            }
        }
    }
}
