/*
 * Maps a stored time-zone id to a system zone through the data-access service resolved from the
 * IoC container. It reads that zone's base offset, its current daylight delta and its next
 * daylight-saving change, all at call time.
 */
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.TimeZone;

namespace LORRITOR.TimeZone
{
    /// <summary>
    /// A stored time zone as a panel's time-zone command carries it: offsets in minutes and the next daylight-saving change.
    /// </summary>
    public static class TimeZoneService
    {
        public static PanelTimeZoneData GetDataById(int timeZoneId)
        {
            var olsonId = IocManager.Instance.Resolve<ITimeZoneServiceDataAccess>().GetOlsonIdByTimeZoneId(timeZoneId);
            // Throws if the system knows no zone under the returned id.
            var timeZone = TimeZoneInfo.FindSystemTimeZoneById(olsonId);
            var now = DateTime.UtcNow;
            // Only the adjustment rule covering the present instant gives the delta; with no such
            // rule the daylight offset is zero.
            var rule = timeZone.GetAdjustmentRules().FirstOrDefault(o => o.DateStart <= now && o.DateEnd >= now);
            var isDaylightNow = timeZone.IsDaylightSavingTime(now);
            // SwitchDate is the first UTC midnight in the next 366 days whose daylight status
            // differs from now's. A zone with no change in that window leaves default(DateTime).
            return new PanelTimeZoneData
            {
                Id = timeZoneId,
                TimeZoneOffSet = (int)timeZone.BaseUtcOffset.TotalMinutes,
                DayLightSavingOffSet = (int)(rule?.DaylightDelta.TotalMinutes ?? 0),
                SwitchDate = Enumerable.Range(1, 366).Select(o => now.Date.AddDays(o))
                    .FirstOrDefault(o => timeZone.IsDaylightSavingTime(o) != isDaylightNow)
            };
        }
    }
}
