/*
 * A time zone with a numeric id, an Olson id, a display name and a default flag.
 */
namespace ElraRa.Infrastructure.TimeZone
{
    public class TimeZoneDto
    {
        public int Id { get; set; }

        public string OlsonId { get; set; }

        public string Name { get; set; }

        public bool IsDefault { get; set; }
    }
}
