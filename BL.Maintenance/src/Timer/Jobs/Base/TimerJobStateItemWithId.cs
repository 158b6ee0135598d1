/*
 * Adds a settable job identifier string, held in a plain backing field, to the base timer job
 * state item.
 */
namespace BL.Maintenance.Timer.Jobs.Base
{
    public class TimerJobStateItemWithId : TimerJobStateItem, ElraRa.Infrastructure.Interfaces.Timer.ITimerJobStateItemWithId
    {
        private string _jobIdentifier;

        public string JobIdentifier
        {
            get => _jobIdentifier;
            set => _jobIdentifier = value;
        }
    }
}
