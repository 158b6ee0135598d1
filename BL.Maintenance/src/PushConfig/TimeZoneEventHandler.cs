using ElraRa.Infrastructure.Entites.TimeZone;
using ElraRa.Infrastructure.Interfaces.TimeZone;

namespace BL.Maintenance.PushConfig
{
    public class TimeZoneEventHandler : ITimeZoneEventHandler
    {
        private readonly ITimeZoneServiceDataAccess _timeZoneServiceDataAccess;

        public TimeZoneEventHandler(ITimeZoneServiceDataAccess timeZoneServiceDataAccess)
        {
            _timeZoneServiceDataAccess = timeZoneServiceDataAccess;
        }

        /// <summary>
        /// The time now at the server and at the panel, the panel's in its stored time zone (UTC when it has none).
        /// </summary>
        public TimeInfo HandleEventTimeZone(int panelId)
        {
            var utcNow = DateTime.UtcNow;
            var timeZoneId = _timeZoneServiceDataAccess.GetPanelTimeZoneId(panelId);
            var olsonId = timeZoneId.HasValue ? _timeZoneServiceDataAccess.GetOlsonIdByTimeZoneId(timeZoneId.Value) : null;
            return new TimeInfo
            {
                ServerTime = utcNow.ToLocalTime(),
                ServerUtcTime = utcNow,
                PanelTime = string.IsNullOrEmpty(olsonId) ? utcNow : TimeZoneInfo.ConvertTimeFromUtc(utcNow, TimeZoneInfo.FindSystemTimeZoneById(olsonId)),
                PanelUtcTime = utcNow
            };
        }
    }
}
