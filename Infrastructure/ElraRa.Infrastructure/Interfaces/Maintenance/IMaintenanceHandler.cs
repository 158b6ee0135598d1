/*
 * Runs the maintenance tasks in one call that takes no arguments and returns nothing.
 */
namespace ElraRa.Infrastructure.Interfaces.Maintenance
{
    public interface IMaintenanceHandler
    {
        void RunMaintenanceTasks();
    }
}
