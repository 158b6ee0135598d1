/*
 * Per-job status history: Add stores an item, Get reads the item for one status type, and
 * GetExistingStatuses lists which types are present.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobState
    {
        ITimerJobStateItem Get(TimerJobStateStatusType statusType);

        void Add(ITimerJobStateItem stateItem);

        IEnumerable<TimerJobStateStatusType> GetExistingStatuses();
    }
}
