/*
 * Manages the push-config task rows for panels. It adds new task rows, updates the newest matching
 * row, and copies the row's previous state into a history table. Bulk expire and recover calls go
 * to stored procedures. It also looks up a panel's id or serial number by account.
 * UpdatePushConfigRow finds its row through GetPushConfigRow and builds the history entry with
 * CreatePushConfigTaskHistoryFromPushConfigTask, all within one context. Panel ids are stored as
 * strings in iCpId and parsed back to int for history.
 */
using LinqKit;
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Aspects;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.DataAccess;

public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
{
	/// <summary>
	/// Returns true whether or not a matching row was found, so the result does not show that
	/// anything changed.
	/// </summary>
	[Log]
	[LogAsyncException(ExceptionHandlingStrategy.Swallow)]
	private bool UpdatePushConfigRow(int panelId, IEnumerable<int?> notInStates, DateTime? newStartTime, int? newState, bool updateRetry)
	{
		using (var context = new HC_DBEntities())
		{
			var pushConfigTask = GetPushConfigRow(context, panelId, notInStates);

			if (pushConfigTask != null)
			{
				// A retry, or a task with no State yet, leaves no history row. Only a real state change
				// is recorded, holding the values from before this update.
				if (!updateRetry && pushConfigTask.State != null)
				{
					// save current state in history table
					context.PushConfigTaskHistory.Add(CreatePushConfigTaskHistoryFromPushConfigTask(pushConfigTask, DateTime.UtcNow));
				}

				// ByPass is cleared on every update, including one that only counts a retry.
				pushConfigTask.ByPass = false;
				if (updateRetry)
				{
					pushConfigTask.Retry = pushConfigTask.Retry + 1;
				}
				// A null argument leaves its field unchanged. For example, updateRetry true with
				// newState and newStartTime both null only raises Retry and clears ByPass.
				if (newStartTime != null)
				{
					pushConfigTask.StartTime = Convert.ToDateTime(newStartTime);
				}
				if (newState != null)
				{
					pushConfigTask.State = Convert.ToInt32(newState);
				}
				// One SaveChanges commits the history insert and the row update together.
				context.SaveChanges();
			}
		}

		return true;
	}

	[Log]
	[LogAsyncException(ExceptionHandlingStrategy.Handle)]
	private PushConfigUpdatePanelTaskTable? GetPushConfigRow(HC_DBEntities context, int panelId, IEnumerable<int?> notInStates)
	{
		// Takes the highest ConfigSetID among this panel's rows whose State is null or not
		// excluded. For example, with notInStates {3} and rows (ConfigSetID 5, State 3) and (4,
		// State 1), the row with ConfigSetID 4 is returned.
		var pushConfigTask = context.PushConfigUpdatePanelTaskTable
			.OrderByDescending(o => o.ConfigSetID)
			.FirstOrDefault(o => o.iCpId == panelId.ToString()
                                      && (o.State == null || !notInStates.Contains(o.State)));
		return pushConfigTask;
	}

	[Log]
	[LogAsyncException(ExceptionHandlingStrategy.Swallow)]
	public void AddPanelNewPushConfigState(int panelId, bool byPass, int configSetId, int currentState, DateTime startTime)
	{
		using var context = new HC_DBEntities();
		// A new row is inserted with Retry 0 without checking the panel's existing rows. Later
		// lookups pick between rows by ConfigSetID.
		context.PushConfigUpdatePanelTaskTable.Add(new PushConfigUpdatePanelTaskTable()
		{
			iCpId = panelId.ToString(),
			StartTime = startTime,
			ByPass = byPass,
			ConfigSetID = configSetId,
			State = currentState,
			Retry = 0
		});
		context.SaveChanges();
	}

	[Log]
	[LogAsyncException(ExceptionHandlingStrategy.Swallow)]
	public void SetExpiredBulkPanelPushConfigState(int minPanelId, int maxPanelId, LORRITOR.Zeus.Core.Model.Enums.PanelServicePackages panelServicePackage)
	{
		StoredProcedures.StoredProcedureHelper.SetExpiredPanelsPushConfigState(minPanelId, maxPanelId, panelServicePackage);
	}

	[Log]
	[LogAsyncException(ExceptionHandlingStrategy.Swallow)]
	public void RecoverBulkPanelPushConfigState(int minPanelId, int maxPanelId, LORRITOR.Zeus.Core.Model.Enums.PanelServicePackages panelServicePackage)
	{
		StoredProcedures.StoredProcedureHelper.RecoverPanelsExpiredPushConfigState(minPanelId, maxPanelId, panelServicePackage);
	}

	[Log]
	[LogAsyncException(ExceptionHandlingStrategy.Handle)]
	private PushConfigTaskHistory CreatePushConfigTaskHistoryFromPushConfigTask(PushConfigUpdatePanelTaskTable pushConfigTask, DateTime updateTimeUtc)
	{
		// ConfigSetID and State are read with .Value, so a task with a null State or ConfigSetID
		// throws here. UpdatePushConfigRow calls this only for a task whose State is set.
		var history = new PushConfigTaskHistory
		{
			ConfigSetID = pushConfigTask.ConfigSetID!.Value,
			CpId = int.Parse(pushConfigTask.iCpId),
			OriginalId = pushConfigTask.UpdatePanelTaskTableID,
			State = pushConfigTask.State!.Value,
			UpdatedUtc = updateTimeUtc
		};
		return history;
	}

    public int? GetPanelIdByAccountIdentifier(string account)
    {
        using var context = new HC_DBEntities();
        // There is no ordering, so if several rows share the account, which one is returned is not
        // fixed. If none match, the result is null.
        var cpTbl = context.CpTbl
            .FirstOrDefault(o => o.Account == account);
        return cpTbl?.CpId;
    }

    public string GetPanelSerialByAccountIdentifier(string account)
    {
        using var context = new HC_DBEntities();
        var cpTbl = context.CpTbl
            .FirstOrDefault(o => o.Account == account);
        // An unknown account gives an empty string rather than null.
        return cpTbl is null? string.Empty : cpTbl.SerialNumber;
    }
}
