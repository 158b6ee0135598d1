/*
 * Settable pair of a timer job status type and a UTC timestamp.
 */
using System;
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Maintenance.Timer.Jobs.Base
{
    public class TimerJobStateItem : ITimerJobStateItem
    {
        public TimerJobStateStatusType StatusType { get; set; }
        public DateTime TimeUtc { get; set; }
    }
}
