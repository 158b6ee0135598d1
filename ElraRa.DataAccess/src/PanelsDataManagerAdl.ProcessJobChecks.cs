/*
 * Answers panel process questions against the database. Two checks hand a process id to
 * stored-procedure helpers to ask whether all its jobs are done. One runs caller-supplied SQL
 * text. One gathers unfinished activity process jobs into IoC-resolved items stamped with the
 * database's UTC time. One tests for an installation row matching a panel, activity type and room.
 * Each database call opens and disposes its own context.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
namespace ElraRa.DataAccess;

public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
{
    #region IPanelsDataManagerAdl implementation

    public bool PanelActivityProcessCheckAllJobsDoneByProcId(int processId)
    {
        var result = StoredProcedureHelper.PanelActivityProcessCheckAllJobsDoneByProcId(processId);
        return result;
    }

    public bool PanelProcessCheckAllJobsDone(string processName)
    {
        // The name must be a numeric id: "42" becomes 42, while non-numeric text makes int.Parse
        // throw before the helper runs.
        var result = StoredProcedureHelper.PanelProcessCheckAllJobsDone(int.Parse(processName));
        return result;
    }

    public void PanelProcessCallStoreProcedure(string spName)
    {
        using (var context = new HC_DBEntities())
        {
            // The whole string is run as the SQL command, with no parameters.
            context.Database.ExecuteSqlRaw(spName);
        }
    }

    public IActivityProcessJobCollection GetActivityProcessJobsInProgress()
    {
        var jobs = IocManager.Instance.Resolve<IActivityProcessJobCollection>();
        // Taken from the database clock before the job query, so it can be compared with job
        // Created times on the same clock.
        jobs.DbServerUtc = _dateTimeProviderDataAccess.GetDbUtcTime();
        using (var context = new HC_DBEntities())
        {
            // ToList loads every unfinished job before the context is disposed.
            foreach (var job in context.ActivityProcessJobs.Where(j => j.Finished == null).ToList())
            {
                var jobitem = IocManager.Instance.Resolve<IActivityProcessJobItem>();
                // The numeric job Id is stored as text on the item.
                jobitem.Id = job.Id.ToString();
                jobitem.ActivityProcessId = job.ActivityProcessId;
                jobitem.CreatedTime = job.Created;
                jobitem.FinishedTime = job.Finished;
                jobs.Add(jobitem);
            }
        }

        return jobs;
    }

    public bool CheckIfRoomExistsForActivityType(int panelId, int activityType, int roomId)
    {
        using (var context = new HC_DBEntities())
        {
            // True if at least one row matches all three ids; false when none does.
            return context.InstallationTbl.Any(o =>
                o.iCpId == panelId && o.iActivityDevId == activityType && o.iDevRoomId == roomId);
        }
    }
    #endregion
}
