/*
 * Parameters type for the activity-process maintenance job; it adds no members of its own.
 */
using ElraRa.Infrastructure.Interfaces.Maintenance;
using ElraRa.Infrastructure.Interfaces.Timer.Maintenance;
using BL.Maintenance.Timer.Jobs.Base;

namespace BL.Maintenance.Timer.Jobs.Maintenance
{
    public class ActivityProcessMaintenanceTimerJobParameters : TimerJobParameters, IActivityProcessMaintenanceTimerJobParameters
    {
    }
}
