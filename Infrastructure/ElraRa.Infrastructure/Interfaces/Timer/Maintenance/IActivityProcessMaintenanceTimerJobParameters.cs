/*
 * Parameters for the activity process maintenance job, with only the common interval and state
 * members.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.Maintenance
{
    public interface IActivityProcessMaintenanceTimerJobParameters : ITimerJobParameters
    {
    }
}
