/*
 * Holds at most one timer job state item per status type, keyed by that status, and lookups return
 * default when a status is absent.
 */
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Maintenance.Timer.Jobs.Base
{
    public class TimerJobState : Dictionary<TimerJobStateStatusType, ITimerJobStateItem>, ITimerJobState
    {
        public ITimerJobStateItem Get(TimerJobStateStatusType statusType)
        {
            return TryGetValue(statusType, out var item) ? item : default;
        }

        public void Add(ITimerJobStateItem stateItem)
        {
            // A repeated status does not throw: the indexer overwrites the earlier item.
            if (!ContainsKey(stateItem.StatusType))
            {
                Add(stateItem.StatusType, default);
            }

            this[stateItem.StatusType] = stateItem;
        }

        public IEnumerable<TimerJobStateStatusType> GetExistingStatuses()
        {
            return Keys.AsEnumerable();
        }
    }
}
