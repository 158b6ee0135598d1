/*
 * Creates tasks for a panel and config set, optionally handling earlier tasks, and updates a
 * panel's retry.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IAdlTaskHandler
    {
        bool CreateNewTask(int panelId, int configSetId);
        void CreateNewTaskAndHandlePrevTasks(int panelId, int configSetId);
        bool UpdateRetry(int panelId);
    }
}
