/*
 * Reads pending non-immediate commands grouped by account, and marks a single command as sent
 * while copying its state into a history table. GetCommandList selects commands with no SentAt,
 * CanceledAt or SuspendedAt whose HandleType is one of two enum names, groups them by account and
 * orders each group by creation time. UpdateNonImmediateSent stamps SentAt once with the injected
 * provider's database UTC time, queues a history snapshot through AddNonImmediateHistoryRow on the
 * same context, and persists both in one SaveChanges call. Each public method opens and disposes
 * its own HC_DBEntities context, so the time provider is the only state the methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Entites.ConfigFileGeneration;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.ServerEvent;

namespace ElraRa.DataAccess.ADL
{
public class NonimmediateCommandsDataAccess : INonimmediateCommandsDataAccess
{
    /// <summary>
    /// Time source for both the command's SentAt and the matching history row's Created value.
    /// </summary>
    private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;

    public NonimmediateCommandsDataAccess(IDateTimeProviderDataAccess dateTimeProviderDataAccess)
    {
        _dateTimeProviderDataAccess = dateTimeProviderDataAccess;
    }

    [Log]
    public KeyValuePair<string, NonImmediateCommandDto[]>[] GetCommandList()
    {
        // Only rows whose HandleType string equals the ToString name of one of these two enum
        // values are returned; rows with any other handle type are left untouched.
        var commandHandleTypes = new[]
        {
            NonImmediateCommandHandleTypes.Imuu.ToString(),
            NonImmediateCommandHandleTypes.COM.ToString(),
        };
        using (var context = new HC_DBEntities())
        {
            // Accounts become group keys, and each group's commands are ordered oldest Created
            // first. A null WaitTimeForNextPeriodicEvent becomes 0. Because the filter keeps only
            // rows with SentAt null, IsSent is false for every returned DTO.
            var res = context.NonImmediateCommands.Where(o => o.SentAt == null && o.CanceledAt == null &&
                                                      o.SuspendedAt == null &&
                                                      commandHandleTypes.Contains(o.HandleType)).GroupBy(o => o.Account).Select(g => new
                                                      {
                                                          Account = g.Key,
                                                          Commands = g.OrderBy(o => o.Created).Select(o => new NonImmediateCommandDto
                                                          {
                                                              Id = o.Id,
                                                              CommandText = o.CommandText,
                                                              CommandCrc = o.CommandCRC,
                                                              WaitTimeForNextPeriodicEvent = o.WaitTimeForNextPeriodicEvent ?? 0,
                                                              Account = o.Account,
                                                              IsSent = o.SentAt.HasValue ? true : false,
                                                              StrCommandHandleType = o.HandleType,
                                                              Created = o.Created
                                                          }).ToArray()
                                                      }).ToList();

            // Reshapes the anonymous groups into account-keyed pairs. Accounts with no pending
            // commands do not appear, and with no matching rows the result is an empty array.
            var lsRes = new List<KeyValuePair<string,NonImmediateCommandDto[]>>();
            foreach (var i in res)
            {
                lsRes.Add(new KeyValuePair<string, NonImmediateCommandDto[]>(i.Account, i.Commands));
            }

            return lsRes.ToArray();
        }
    }

    [Log]
    public void UpdateNonImmediateSent(int id)
    {
        using (var context = new HC_DBEntities())
        {
            // An id with no matching row is ignored without error or save.
            var nonImeddateCommand = context.NonImmediateCommands.FirstOrDefault(o => o.Id == id);
            if (nonImeddateCommand != null)
            {
                // A command that already has SentAt keeps its first timestamp and gets no second
                // history row, so repeated calls for the same id add nothing.
                if (nonImeddateCommand.SentAt == null)
                {
                    // One value is used for both SentAt and the history row's Created, so the two
                    // timestamps match exactly.
                    var now = _dateTimeProviderDataAccess.GetDbUtcTime();
                    nonImeddateCommand.SentAt = now;
                    // The history insert is queued before SaveChanges, so the SentAt update and
                    // the new history row are written in the same call.
                    AddNonImmediateHistoryRow(context, nonImeddateCommand, now);
                    context.SaveChanges();
                }
            }
        }
    }

    /// <summary>
    /// Copies the command's current field values into a new history entity and adds it to the given
    /// context without saving. The caller must set SentAt first so the snapshot carries it.
    /// </summary>
    private static void AddNonImmediateHistoryRow(HC_DBEntities ctx, NonImmediateCommand nonImeddateCommand, DateTime now)
    {
        // Created records when the snapshot was taken, while the command's own creation time goes
        // into NonImmediateCommandCreated.
        var history = new NonImmediateCommandsHistory{
            Account = nonImeddateCommand.Account,
            BatchId = nonImeddateCommand.BatchId,
            BatchPanelId = nonImeddateCommand.BatchPanelId,
            CanceledAt = nonImeddateCommand.CanceledAt,
            CommandCRC = nonImeddateCommand.CommandCRC,
            CommandText = nonImeddateCommand.CommandText,
            CommandMessageId = nonImeddateCommand.CommandMessageId,
            Created = now,
            NonImmediateCommandId = nonImeddateCommand.Id,
            NonImmediateCommandCreated = nonImeddateCommand.Created,
            PanelId = nonImeddateCommand.PanelId,
            SentAt = nonImeddateCommand.SentAt,
            SuspendedAt = nonImeddateCommand.SuspendedAt,
            WaitTimeForNextPeriodicEvent = nonImeddateCommand.WaitTimeForNextPeriodicEvent,
            UsmArrived = nonImeddateCommand.UsmArrived,
            StatusChanged = nonImeddateCommand.StatusChanged,
            HandleType = nonImeddateCommand.HandleType,
            Priority = nonImeddateCommand.Priority

        };
        ctx.NonImmediateCommandsHistory.Add(history);
    }
}
}
