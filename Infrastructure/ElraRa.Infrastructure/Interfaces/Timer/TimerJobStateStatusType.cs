/*
 * Status kinds a job reports and stores. Values run from 0 for Start to 7 for Stopped in
 * declaration order, so inserting a member renumbers every later one.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public enum TimerJobStateStatusType
    {
        Start,
        Executing,
        Executed,
        ExecuteTime,
        StartExecuteTime,
        SendMessageToTimerJobExecutor,
        Shutdown,
        Stopped
    }
}
