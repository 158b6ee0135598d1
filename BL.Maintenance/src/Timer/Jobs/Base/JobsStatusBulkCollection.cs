/*
 * Buffers job state items in one process-wide queue and passes them in batches to
 * BulkSaveJobStatus, which writes them through the timer job data access taken from the IoC
 * container. Callers enqueue through Instance.Add, and OnStop disposes the queue when the service
 * stops.
 */
using System.Collections.Generic;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Utilities.Collections;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Logs;

namespace BL.Maintenance.Timer.Jobs.Base
{
    public class JobsStatusBulkCollection
    {
        /// <summary>
        /// The save callback is a static method, so it reads DataAccess only when a batch is handed
        /// over, not while Instance is being built.
        /// </summary>
        private readonly DataQueueBulkCollection<ITimerJobStateItemWithId> _jobsStatusBulkCollection =
            new DataQueueBulkCollection<ITimerJobStateItemWithId>(BulkSaveJobStatus, 5000);

        public static JobsStatusBulkCollection Instance = new JobsStatusBulkCollection();

        /// <summary>
        /// Private, so Instance is the only object of this type.
        /// </summary>
        private JobsStatusBulkCollection()
        {
        }

        private static readonly ITimerJobDataAccess DataAccess =
            IocManager.Instance.Resolve<ITimerJobDataAccess>();

        [Log(AttributeExclude = true)]
        public void Add(ITimerJobStateItemWithId item)
        {
            _jobsStatusBulkCollection.Add(item);
        }

        [Log(AttributeExclude = true)]
        public void OnStop()
        {
            _jobsStatusBulkCollection.Dispose();
        }

        /// <summary>
        /// async void: the caller does not await the save, so an exception from it is logged here
        /// and not returned to the queue.
        /// </summary>
        private static async void BulkSaveJobStatus(List<ITimerJobStateItemWithId> items)
        {
            try
            {
                await DataAccess.SaveJobStateBulk(items);
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(new List<string> { "JobsStatusBulkCollection.BulkSaveJobStatus" }, ex);
            }
        }
    }
}
