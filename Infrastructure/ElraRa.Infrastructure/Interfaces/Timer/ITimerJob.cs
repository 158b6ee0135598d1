/*
 * Lifecycle contract for one job: Init by name, Start, a scheduler check, DoExecute for the work,
 * and status reports using TimerJobStateStatusType.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJob
    {
        void Init(string jobName);

        void Start();

        void ShouldExecuteByScheduler();

        void DoExecute();

        void ReportJobStatus(TimerJobStateStatusType statusType);
    }
}
