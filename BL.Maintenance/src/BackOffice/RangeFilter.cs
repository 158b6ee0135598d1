/*
 * Holds a range of long values where From always has a value but To may be null.
 */
using ElraRa.Infrastructure.Interfaces.Panel;

namespace BL.Maintenance.BackOffice
{
    public class RangeFilter : IRangeFilter
    {
        public long From { get; set; }
        public long? To { get; set; }
    }
}
