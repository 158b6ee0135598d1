/*
 * Runs the maintenance jobs that the manager reports as due. Each stored-procedure job becomes an
 * unstarted task with a continuation that writes a history record, and then all the tasks are
 * started together. The method returns once the tasks are started, not when they finish.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Interfaces.Maintenance;

#endregion

namespace BL.Maintenance.MaintenanceJobs;

public class MaintenanceHandler : IMaintenanceHandler
{
    #region Attributes

    private readonly IMaintenanceManager _maintenanceManager;

    #endregion

    #region Constructor

    public MaintenanceHandler(IMaintenanceManager maintenanceManager)
    {
        _maintenanceManager = maintenanceManager;
    }

    #endregion

    [Log]
    public void RunMaintenanceTasks()
    {
        //Get all the data of the tasks that should run
        var RunableTasks = _maintenanceManager.GetAllMaintenanceTasksThatShouldRun();

        var tasks = new List<Task>();
        // Jobs of any other type are skipped and get no history record.
        foreach (var taskData in RunableTasks)
            if (taskData.TaskType == TaskTypes.StoredProcedure)
            {
                var task = CreateMaintenanceTask(() => _maintenanceManager.StartStoredProcedure(taskData),
                    taskData);
                tasks.Add(task);
            }

        Parallel.ForEach(tasks, task => task.Start());
    }

    [Log]
    private Task CreateMaintenanceTask(Action action, IMaintenanceTasksData taskData)
    {
        // The task is created unstarted so that the continuation is attached before the action can
        // run.
        var task = new Task(action);
        // This continuation runs once the action ends, whether it succeeded or threw, so a failed
        // job is still recorded.
        task.ContinueWith(previous => SaveToHistoryTableAfterRunning(taskData));
        return task;
    }

    [Log]
    private void SaveToHistoryTableAfterRunning(IMaintenanceTasksData taskData)
    {
        _maintenanceManager.SaveTaskMaintenanceTasksHistoryTable(taskData);
    }
}
