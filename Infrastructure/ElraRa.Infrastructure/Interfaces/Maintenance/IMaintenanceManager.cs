/*
 * Lists the maintenance tasks that should run, starts a task's stored procedure, and writes a
 * task's data to the history table.
 */
namespace ElraRa.Infrastructure.Interfaces.Maintenance
{
    public interface IMaintenanceManager
    {
        List<IMaintenanceTasksData> GetAllMaintenanceTasksThatShouldRun();

        void StartStoredProcedure(IMaintenanceTasksData taskData);

        void SaveTaskMaintenanceTasksHistoryTable(IMaintenanceTasksData taskData);
    }
}
