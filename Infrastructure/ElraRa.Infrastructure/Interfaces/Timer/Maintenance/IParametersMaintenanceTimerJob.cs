/*
 * Parameters for the parameters maintenance job, adding nothing to ITimerJobParameters.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.Maintenance
{
    public interface IParametersMaintenanceTimerJob : ITimerJobParameters
    {
    }
}
