/*
 * Finds maintenance tasks that are due, runs each one as a stored procedure, and records a history
 * row for the run. GetAllMaintenanceTasksThatShouldRun turns due MaintenanceTasks rows into task
 * objects resolved from the IoC container. StartStoredProcedure marks the row as running and
 * executes the procedure named by TaskName, then clears the flag and fills EndTime and
 * RunningOutput. SaveTaskMaintenanceTasksHistoryTable copies those values into
 * MaintenanceTasksHistory. Each method opens its own HC_DBEntities context, and every timestamp
 * comes from the injected database time provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Maintenance;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess.Maintenance
{
    public class MaintenanceManager : BaseDataAccess, IMaintenanceManager
    {
        /// <summary>
        /// Supplies every timestamp used here, so due-time checks and stored start and end times
        /// share one clock.
        /// </summary>
        private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;
        private static readonly Logger _logger = new Logger(typeof(MaintenanceManager), ElraRaLogicalUnit.Maintenance);

        public MaintenanceManager(IDateTimeProviderDataAccess dateTimeProviderDataAccess)
        {
            _dateTimeProviderDataAccess = dateTimeProviderDataAccess;
        }

        public List<IMaintenanceTasksData> GetAllMaintenanceTasksThatShouldRun()
        {
            var result = new List<IMaintenanceTasksData>();
            var currentTime = _dateTimeProviderDataAccess.GetDbUtcTime();

            using (var ctx = new HC_DBEntities())
            {
                // The enabled and not-running filters run in the database, while the schedule
                // check on the next line runs in memory on the loaded list.
                var tasksToRun = ctx.MaintenanceTasks.Where(o => o.IsEnabled && !o.IsRunning).ToList();
                // A task with no StartTime has never run and is always due. Otherwise, a task with
                // StartTime 10:00 and HowOftenInMinutes 30 is skipped at 10:29 and due from 10:30
                // on.
                tasksToRun = tasksToRun.Where(x => !x.StartTime.HasValue || x.StartTime.Value.AddMinutes(Convert.ToDouble(x.HowOftenInMinutes)) <= currentTime).ToList();
                if (tasksToRun.Any())
                {
                    foreach (var task in tasksToRun)
                    {
                        var indexTaskData = IocManager.Instance.Resolve<IMaintenanceTasksData>();
                        indexTaskData.StartTime = task.StartTime;
                        indexTaskData.TaskName = task.TaskName;
                        // TaskType text is matched case-insensitively. A value that names no
                        // TaskTypes member makes Enum.Parse throw, which ends the whole call with
                        // no result.
                        indexTaskData.TaskType = (TaskTypes)Enum.Parse(typeof(TaskTypes), task.TaskType, true);
                        indexTaskData.Id = task.GuidId;
                        indexTaskData.TaskParameters = task.TaskParameters;
                        result.Add(indexTaskData);
                    }
                }
            }

            return result;
        }

        public void StartStoredProcedure(IMaintenanceTasksData taskData)
        {
            using (var ctx = new HC_DBEntities())
            {
                // If the Id matches no row, nothing runs and taskData is left untouched.
                var taskRow = ctx.MaintenanceTasks.FirstOrDefault(o => o.GuidId == taskData.Id);
                if(taskRow != null)
                {
                    var startTime = _dateTimeProviderDataAccess.GetDbUtcTime();
                    // Saving IsRunning before execution stops GetAllMaintenanceTasksThatShouldRun
                    // from returning this task while the procedure runs.
                    SaveStartingTaskData(ctx, taskRow, startTime);
                    taskData.StartTime = startTime;
                    using (var con = new SqlConnection(ctx.Database.GetConnectionString()))
                    {
                        try
                        {
                            var cmd = new SqlCommand(taskData.TaskName, con);
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;
                            con.Open();
                            // The count can be -1 when the procedure reports no row counts.
                            int rowsAffected = cmd.ExecuteNonQuery();
                            taskData.RunningOutput = string.Format("{0} rows affected.", rowsAffected);
                        }
                        catch (Exception e)
                        {
                            // The error is logged and swallowed, so RunningOutput keeps its
                            // earlier value and the caller sees no failure.
                            _logger.Error(e, "StartStoredProcedure", string.Format("error in execute task id: {0}", taskData.Id.ToString()));
                        }
                        finally
                        {
                            // This runs after both success and failure, so a failed procedure
                            // still gets IsRunning cleared and an EndTime set.
                            taskRow.IsRunning = false;
                            ctx.SaveChanges();
                            taskData.EndTime = _dateTimeProviderDataAccess.GetDbUtcTime();
                            con.Close();
                            _logger.Info("StartStoredProcedure", string.Format("Task id:{0} start time :{1} , finish time:{2}", taskData.Id, taskData.StartTime, taskData.EndTime.ToString()));;
                        }
                    }
                }
            }
        }

        private void SaveStartingTaskData(HC_DBEntities ctx, MaintenanceTasks taskRow, DateTime startTime)
        {
            taskRow.StartTime = startTime;
            taskRow.IsRunning = true;
            ctx.SaveChanges();
        }

        /// <summary>
        /// Reads StartTime, EndTime and RunningOutput as filled by StartStoredProcedure, so this
        /// belongs after that call.
        /// </summary>
        public void SaveTaskMaintenanceTasksHistoryTable(IMaintenanceTasksData taskData)
        {
            using (var ctx = new HC_DBEntities())
            {
                AddTaskToMaintenanceTasksHistoryTable(ctx, taskData);
                ctx.SaveChanges();
            }
        }

        private void AddTaskToMaintenanceTasksHistoryTable(HC_DBEntities ctx, IMaintenanceTasksData taskData)
        {
            ctx.MaintenanceTasksHistory.Add(new MaintenanceTasksHistory() {
                StartTime = taskData.StartTime,
                TaskName = taskData.TaskName,
                EndTime = taskData.EndTime,
                GuidId = taskData.Id,
                Output = taskData.RunningOutput,
                TaskParameters = taskData.TaskParameters,
                TaskType = taskData.TaskType.ToDbString()
            });
        }
    }
}
