/*
 * Builds a fixed heartbeat message and serializes it to JSON. Only EventTime varies, taken from
 * DateTimeService at call time. The account, signal type, zone and event id are constants.
 */
using LORRITOR.EventUploader.Common.Interfaces;
using LORRITOR.EventUploader.Transmitters.Affiliated.Common.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using ElraRa.Infrastructure.Interfaces.Helpers;
namespace LORRITOR.EventUploader.Formatters.Affiliated;
// Ignore Spelling: Adl

public class HBAffiliatedFormatter : IHeartbeatFormatter<string>
{
    /// <summary>
    /// The state dictionary is not consulted, so each call returns the same JSON apart from the
    /// time.
    /// </summary>
    public string GetMessage(ConcurrentDictionary<string, object> state)
    {
        AffiliatedStaticAlarm hbMessage = new()
        {
            CsNo = "CHECKAPIESS",
            SignalType = "advanced",
            EventTime = DateTimeService.Get()!.Value.ToString("yyyy-MM-dd HH:mm:ss"),
            ZoneId = "HRT",
            EventId = new Guid("11111111-1111-1111-1111-111111111111")
        };
        return JsonConvert.SerializeObject(hbMessage);
    }

    public int SubscriberId
    {
        get;
        set;
    }
}
