/*
 * Stores each server event as one LogEvents row, mapping the event's panel, account, device, time
 * and type fields and putting the caller's serialized form into RawData. Every call opens its own
 * context and saves immediately.
 */
using LORRITOR.Zeus.Core.Model;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Interfaces.ServerEvent;
using ElraRa.DataAccess.ADLDbModel;
using PostSharp.Patterns.Diagnostics;

namespace ElraRa.DataAccess.ADL
{
    public class ServerEventsDataAccess : IServerEventsDataAccess
    {
        [Log]
        public void SaveServerEvents(IServerEvent serverEvent, string serializedEvent)
        {
            using (var context = new HC_DBEntities())
            {
                    var newEvent = new LogEvents()
                    {
                        PanelId = serverEvent.PanelId,
                        Account = serverEvent.Account,
                        DeviceIdentifier = serverEvent.DeviceId,
                        EventDate = serverEvent.LocalTime,
                        EventUtcDate = serverEvent.UtcTime,
                        EventType = serverEvent.EventType.ToString(),
                        RawData = serializedEvent,
                        ServerDate = serverEvent.ServerTime,
                        ServerUtcDate = serverEvent.ServerUtcTime,
                        RawId = serverEvent.AlertRawId
                    };

                    context.LogEvents.Add(newEvent);
               
                // A single SaveChanges per call inserts exactly the one row added above.
                context.SaveChanges();
            }
        }
    }
}
