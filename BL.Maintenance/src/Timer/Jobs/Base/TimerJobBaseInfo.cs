/*
 * Plain settable holder for a timer job's class identifier and display name.
 */
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Maintenance.Timer.Jobs.Base
{
    public class TimerJobBaseInfo : ITimerJobBaseInfo
    {
        public string ClassIdentifier { get; set; }
        public string Name { get; set; }

    }
}
