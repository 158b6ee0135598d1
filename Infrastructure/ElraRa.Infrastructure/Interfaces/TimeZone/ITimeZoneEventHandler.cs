/*
 * Contract that resolves the TimeInfo to use for an event coming from a given panel id.
 */
using ElraRa.Infrastructure.Entites.TimeZone;

namespace ElraRa.Infrastructure.Interfaces.TimeZone
{
    public interface ITimeZoneEventHandler
    {
        TimeInfo HandleEventTimeZone(int panelId);
    }
}
