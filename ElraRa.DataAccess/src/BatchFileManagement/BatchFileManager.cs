/*
 * Stores panel batch commands in the database and moves them through their statuses. It creates a
 * batch together with its panel rows, file content and attributes. It reads batches back into
 * typed data objects resolved from the IoC container, and it filters and pages them for searches.
 * Every status change first copies the current row into a matching history table and then saves. A
 * command-manager cycle selects batches whose panels are runnable and not already claimed, records
 * the claim in process-job tables, applies per-panel results under vendor retry limits, and
 * deletes the job rows when the work is done. Each public method opens its own HC_DBEntities
 * context, and every method rethrows any exception through EventLogExceptionActivity.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation;
using ElraRa.Infrastructure.Interfaces.Exceptions;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;

namespace ElraRa.DataAccess.BatchFileManagement
{
    /// <summary>
    /// Holds no per-call state beyond the two injected services, so one instance can serve many
    /// calls. Private helpers that take a context work on that caller's context, and nothing
    /// reaches the database until the caller runs SaveChanges.
    /// </summary>
    public class BatchFileManager : BaseDataAccess, IBatchFileManager
    {
        /// <summary>
        /// Supplies the UTC timestamps written to rows. Several helpers call GetDbUtcTime on their
        /// own, so a command's history row can carry a slightly different time than the update it
        /// records.
        /// </summary>
        private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;
        /// <summary>
        /// Used to read per-vendor retry limits and to map a panel id or an account to its vendor
        /// id.
        /// </summary>
        private readonly IVendorsDal _vendorsDal;
        /// <summary>
        /// Fallback number of transmissions per panel session, used when the vendor setting is zero
        /// or negative.
        /// </summary>
        private readonly int DefaultMaxRetryCount = 1;
        /// <summary>
        /// Fallback number of panel sessions per command, used when the vendor setting is zero or
        /// negative.
        /// </summary>
        private readonly int DefaultRetryCountNumber = 3;

        public BatchFileManager(IDateTimeProviderDataAccess dateTimeProviderDataAccess,
            IVendorsDal vendorsDal)
        {
            _dateTimeProviderDataAccess = dateTimeProviderDataAccess;
            _vendorsDal = vendorsDal;
        }

        /// <summary>
        /// Routes each FTP job type to its own status query. An unrecognised job type yields an
        /// empty list rather than an exception, so callers can loop over the result without a null
        /// check.
        /// </summary>
        public List<Guid> GetBatchFilesIdsByStatus(FtpManagerJobTypesEnum jobType)
        {
            try
            {
                switch (jobType)
                {
                    case FtpManagerJobTypesEnum.FileUpdaterJob:
                        return GetBatchFilesIdsForFileUpdaterJob();
                    case FtpManagerJobTypesEnum.FileCleanerJob:
                        return GetBatchFilesIdsForFileCleanerJob();
                    case FtpManagerJobTypesEnum.FileSetterJob:
                        return GetBatchFilesIdsForFileSetterJob();
                    default:
                        return new List<Guid>();
                }
            }
            catch (Exception e)
            {
                // The same pattern repeats in every method: the exception is passed to
                // EventLogExceptionActivity, and whatever that call returns is thrown in place of
                // the original.
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Loads the row by its Guid in a fresh context and hands it to the private overload. An
        /// unknown batch id reaches that overload as null, so nothing is changed and no error is
        /// raised. With the defaults, ModifiedBy stays as it was (user id 0), and file-content and
        /// panel rows are left alone (null statuses).
        /// </summary>
        public void UpdateBatchIdStatus(Guid messageBatchId,
            BatchCommandReferencesStatus newStatus,
            BatchFileContentStatus? batchFileContentStatus = null,
            int userExecutingId = 0,
            BatchPanelStatus? panelBatchStatus = null)
        {
            try
            {
                using var ctx = new HC_DBEntities();
                var command = GetBatchCommandReferenceByBatchId(ctx, messageBatchId);

                UpdateBatchIdStatus(command,
                    ctx,
                    newStatus,
                    batchFileContentStatus,
                    userExecutingId,
                    panelBatchStatus);
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Cancels each listed batch and returns a text report of the ids it skipped; an empty
        /// string means every id was canceled. Example: one missing id and one finished batch give
        /// "BatchId: {id} does not exist. Command:{id} already in status:Done. ". The private
        /// overload saves per batch, so an exception partway through keeps the cancellations
        /// already made.
        /// </summary>
        public string CancelBatches(List<Guid> requestBatchIds, IBaseAdlUser userExecuting)
        {
            try
            {
                var report = new StringBuilder();
                using var ctx = new HC_DBEntities();
                foreach (var commandBatchId in requestBatchIds)
                {
                    var commandRow = GetBatchCommandReferenceByBatchId(ctx, commandBatchId);
                    if (commandRow == null)
                    {
                        report.Append(string.Format("BatchId: {0} does not exist. ", commandBatchId));
                        continue;
                    }

                    // Parsing ignores case, so the stored status may differ in case from the enum
                    // name. A stored value that matches no member throws and stops the loop.
                    var commandStatus = (BatchCommandReferencesStatus)Enum.Parse(typeof(BatchCommandReferencesStatus),
                            commandRow.Status, true);

                    // IsFinished decides which batches may still be canceled. Inside the update,
                    // only unfinished file-content and panel rows are switched to Canceled as
                    // well.
                    if (!commandStatus.IsFinished())
                    {
                        UpdateBatchIdStatus(commandRow,
                            ctx,
                            newStatus: BatchCommandReferencesStatus.Canceled,
                            batchFileContentStatus: BatchFileContentStatus.Canceled,
                            userExecutingId: userExecuting.UserId,
                            panelBatchStatus: BatchPanelStatus.Canceled);
                    }
                    else
                    {
                        report.Append(string.Format("Command:{0} already in status:{1}. ",
                            commandRow.BatchId,
                            commandStatus.ToString()));
                    }
                }

                return report.ToString();
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Shared update path. The history snapshot is taken before any field changes, one
        /// timestamp is used for both the command row and its panel rows, and a single SaveChanges
        /// commits the history rows and the updates together. A null command makes the whole call a
        /// no-op.
        /// </summary>
        private void UpdateBatchIdStatus(BatchCommandReferences command,
            HC_DBEntities ctx,
            BatchCommandReferencesStatus newStatus,
            BatchFileContentStatus? batchFileContentStatus = null,
            int userExecutingId = 0,
            BatchPanelStatus? panelBatchStatus = null)
        {
            try
            {
                if (command != null)
                {
                    // Must run before the fields below are overwritten; if moved after them, the
                    // history row would record the new status instead of the previous one.
                    AddRowToBatchCommandReferencesHistoryTable(ctx, command);

                    var updatedDate = _dateTimeProviderDataAccess.GetDbUtcTime();

                    command.Status = newStatus.ToDbString();
                    command.UpdatedDate = updatedDate;
                    // Zero, the default, means no user was given, and the previous ModifiedBy is
                    // kept.
                    if (userExecutingId > 0)
                    {
                        command.ModifiedBy = userExecutingId;
                    }

                    // File contents change only when the caller passes a content status. Rows that
                    // are already finished keep their status and get no history row.
                    if (batchFileContentStatus != null &&
                        command.BatchFileContents.Any())
                    {
                        foreach (var fileContent in command.BatchFileContents)
                        {
                            // Each content status is parsed case-insensitively; an unparseable
                            // value throws and nothing is saved.
                            if (!((BatchFileContentStatus)Enum.Parse(typeof(BatchFileContentStatus),
                                    fileContent.FileStatus, true)).IsFinished())
                            {
                                AddRowToBatchFileContentsHistoryTable(fileContent, ctx);
                                fileContent.FileStatus = batchFileContentStatus.Value.ToDbString();
                            }
                        }
                    }

                    // Panel rows follow the same rule as file contents. Their history rows reuse
                    // updatedDate, so each history entry's time matches the update it precedes.
                    if (panelBatchStatus != null &&
                        command.BatchCommandPanels.Any())
                    {
                        foreach (var panelBatch in command.BatchCommandPanels)
                        {
                            if (!((BatchPanelStatus)Enum.Parse(typeof(BatchPanelStatus),
                                    panelBatch.Status, true)).IsFinished())
                            {
                                AddRowToBatchCommandPanelsHistoryTable(panelBatch, ctx, updatedDate);

                                panelBatch.Status = panelBatchStatus.Value.ToDbString();
                                panelBatch.UpdatedDate = updatedDate;
                            }
                        }
                    }

                    // Saves the command, child updates and all history rows in one call.
                    ctx.SaveChanges();
                }
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Returns null when no batch has this Guid; the data object is built while the context is
        /// still open.
        /// </summary>
        public IBasePanelBatchFileData GetBatchFileDataByBatchId(Guid messageBatchId)
        {
            try
            {
                using var ctx = new HC_DBEntities();
                return GetBatchFileDataByBatchId(messageBatchId, ctx);
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Looks up by the integer primary key Id instead of the Guid BatchId. Returns null when no
        /// row has that Id.
        /// </summary>
        public IBasePanelBatchFileData GetBatchFileDataByBatchDbIdentifier(int batchIdentifier)
        {
            try
            {
                using var ctx = new HC_DBEntities();
                var batch = GetBatchCommandReferenceByBatchDbIdentifier(ctx, batchIdentifier);
                if (batch != null)
                {
                    return GetBatchFileDataByCommandRefrenceRow(batch);
                }

                return null;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Context-sharing variant used by the public Guid lookup; returns null when the row is
        /// missing.
        /// </summary>
        private IBasePanelBatchFileData GetBatchFileDataByBatchId(Guid batchId,
            HC_DBEntities ctx)
        {
            try
            {
                var commandRow = GetBatchCommandReferenceByBatchId(ctx, batchId);
                if (commandRow != null)
                {
                    return GetBatchFileDataByCommandRefrenceRow(commandRow);
                }

                return null;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Chooses the concrete data type from the stored CommandType string, parsed without regard
        /// to case; for example, a stored "Rsu" resolves IPanelBatchFileDataRsu and fills it from
        /// the row. A string matching no enum member throws.
        /// </summary>
        private IBasePanelBatchFileData GetBatchFileDataByCommandRefrenceRow(BatchCommandReferences command)
        {
            try
            {
                var commandType = (PanelBatchFileCommandTypeEnum)Enum.Parse(typeof(PanelBatchFileCommandTypeEnum),
                    command.CommandType, true);
                // This default object is returned unfilled if the parsed type is none of the three
                // cases below.
                var batchFileData = IocManager.Instance.Resolve<IBasePanelBatchFileData>();
                switch (commandType)
                {
                    case PanelBatchFileCommandTypeEnum.Rsu:
                        batchFileData =
                            IocManager.Instance.Resolve<IPanelBatchFileDataRsu>();
                        FillBatchFileDataFromCommandRow(batchFileData, command);
                        break;
                    case PanelBatchFileCommandTypeEnum.Command:
                        batchFileData =
                            IocManager.Instance.Resolve<IPanelBatchFileDataCommand>();
                        FillBatchFileDataFromCommandRow(batchFileData, command);
                        break;
                    case PanelBatchFileCommandTypeEnum.ConfigurationFile:
                        batchFileData =
                            IocManager.Instance.Resolve<IPanelBatchFileDataConfigurationFile>();
                        FillBatchFileDataFromCommandRow(batchFileData, command);
                        break;
                }

                return batchFileData;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Replaces the stored file path of a batch. An unknown batch id returns silently with
        /// nothing saved.
        /// </summary>
        public void UpdateFilePathForBatchId(Guid messageBatchId, string filePath)
        {
            try
            {
                using var ctx = new HC_DBEntities();
                var command = ctx.BatchCommandReferences.FirstOrDefault(o => o.BatchId == messageBatchId);
                if (command == null)
                {
                    return;
                }

                // Records the old path and status before the path is overwritten.
                AddRowToBatchCommandReferencesHistoryTable(ctx, command);

                command.FilePath = filePath;
                command.UpdatedDate = _dateTimeProviderDataAccess.GetDbUtcTime();
                ctx.SaveChanges();
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Inserts a new batch and returns its new Guid. The command, its panel rows, at most one
        /// file-content row and any command attributes share one timestamp and are written by one
        /// SaveChanges, so they are stored together or not at all.
        /// </summary>
        public Guid SetBatchCommand(IBasePanelBatchFileData batchFileData,
            IBaseAdlUser userExecuting)
        {
            try
            {
                using var ctx = new HC_DBEntities();
                var updatedDate = _dateTimeProviderDataAccess.GetDbUtcTime();
                // The Guid is generated here rather than by the database, so it can be returned
                // after the save without reading the row back.
                var guid = Guid.NewGuid();
                var command = new BatchCommandReferences
                {
                    BatchId = guid,
                    CommandType = batchFileData.PanelBatchFileCommandType.ToDbString(),
                    CreatedDate = updatedDate,
                    UpdatedDate = updatedDate,
                    Status = batchFileData.BatchCommandReferencesStatus.ToDbString(),
                    ModifiedBy = userExecuting.UserId,
                    CreatedBy = userExecuting.UserId,
                    FileName = batchFileData.FileName,
                    FilePath = batchFileData.FilePath
                };

                // Each panel keeps the status the caller gave it. Both retry counters start at
                // zero, which is the baseline UpdateRetryAndMaxRetryCount counts up from.
                foreach (var panel in batchFileData.BatchPanelsCollection)
                {
                    var panelData = new BatchCommandPanels
                    {
                        BatchCommandReference = command,
                        PanelId = panel.PanelId,
                        Status = panel.BatchPanelStatus.ToDbString(),
                        CreatedDate = updatedDate,
                        UpdatedDate = updatedDate,
                        PanelSessionTransmissionRetriesCounter = 0,
                        CommandPanelSessionRetriesCounter = 0
                    };
                    command.BatchCommandPanels.Add(panelData);
                }

                // Only data types that carry a file get a content row. Its status and text come
                // from the object's own GetStatus and ContentAsString.
                if (batchFileData is IPanelBatchFileDataWithFile)
                {
                    var fileContent = new BatchFileContents
                    {
                        BatchCommandReference = command,
                        CreatedDate = updatedDate,
                        FileStatus =
                            ((IPanelBatchFileDataWithFile)batchFileData).GetStatus().ToDbString(),
                        FileContent =
                            ((IPanelBatchFileDataWithFile)batchFileData).ContentAsString()
                    };
                    // FileType is stored only for Rsu batches; FillBatchFileContentsData reads it
                    // back only for Rsu and skips it when empty.
                    if (batchFileData is IPanelBatchFileDataRsu)
                    {
                        fileContent.FileType = ((IPanelBatchFileDataRsu)batchFileData).FileType.ToDbString();
                    }

                    command.BatchFileContents.Add(fileContent);
                }

                // Each attribute row is linked to the command through its navigation property and
                // added to the attribute set directly.
                if (batchFileData is IPanelBatchFileDataCommand batchFileDataCommand)
                {
                    foreach (var batchFileAttribute in batchFileDataCommand.Attributes)
                    {
                        var dbArgument = new BatchCommandAttributes { BatchCommandReference = command };
                        var batchAttributeKey = batchFileAttribute.Key;
                        // The key is stored as the enum member name.
                        // FillBatchFileDataFromCommandRow parses it back case-sensitively, so
                        // renaming a member breaks reading of existing rows.
                        dbArgument.AttributeKey = batchAttributeKey.ToString();
                        dbArgument.AttributeValue = batchFileAttribute.Value;
                        dbArgument.CommandArgumentGuid = batchFileAttribute.CommandArgumentGuid;

                        ctx.BatchCommandAttributes.Add(dbArgument);
                    }
                }

                // Children were attached through their BatchCommandReference property, so adding
                // the command includes the whole graph in the insert.
                ctx.BatchCommandReferences.Add(command);

                ctx.SaveChanges();
                return guid;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Returns the vendor's MaximumCommandTransmissionsPerPanelSession when it is positive,
        /// otherwise DefaultMaxRetryCount; for example, a setting of 0 gives 1 and a setting of 4
        /// gives 4.
        /// </summary>
        private int GetMaximumCommandTransmissionsPerPanelSessionForVendor(int vendorId)
        {
            try
            {
                var vendorSettings = _vendorsDal.GetVendorSettings(vendorId);
                if (vendorSettings.MaximumCommandTransmissionsPerPanelSession > 0)
                {
                    return vendorSettings.MaximumCommandTransmissionsPerPanelSession;
                }

                return DefaultMaxRetryCount;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Returns the vendor's MaximumPanelSessionsPerCommand when it is positive, otherwise
        /// DefaultRetryCountNumber; for example, a setting of -1 gives 3.
        /// </summary>
        private int GetMaximumPanelSessionsPerCommandForVendor(int vendorId)
        {
            try
            {
                var vendorSettings = _vendorsDal.GetVendorSettings(vendorId);
                if (vendorSettings.MaximumPanelSessionsPerCommand > 0)
                {
                    return vendorSettings.MaximumPanelSessionsPerCommand;
                }

                return DefaultRetryCountNumber;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// ResultCount is the total number of matches before paging, while Batches holds only the
        /// requested page. Each row is converted inside the open context, because filling reads
        /// navigation properties such as User and BatchCommandPanels.
        /// </summary>
        public IBasePanelBatchSearchResult GetBatches(IBatchesFilter batchesFilter)
        {
            try
            {
                var result = IocManager.Instance.Resolve<IBasePanelBatchSearchResult>();
                using var ctx = new HC_DBEntities();
                var dbResult = GetBatchesByFilter(ctx, batchesFilter);
                result.ResultCount = dbResult.ResultCount;
                foreach (var batch in dbResult.Commands)
                {
                    // The row's CommandType string is passed to the container's Resolve to obtain
                    // the data object for that row.
                    var batchResult = IocManager.Instance.Resolve<IBasePanelBatchFileData>(batch.CommandType);
                    FillBatchFileDataFromCommandRow(batchResult, batch);
                    result.Batches.Add(batchResult);
                }
                return result;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Updater job: every batch in FtpPickup status, whatever its command type or file-content
        /// state.
        /// </summary>
        private List<Guid> GetBatchFilesIdsForFileUpdaterJob()
        {
            try
            {
                var results = new List<Guid>();
                var statusNeeded = BatchCommandReferencesStatus.FtpPickup.ToDbString();
                using var ctx = new HC_DBEntities();
                var badeFilesFromDb = ctx.BatchCommandReferences.Where(o => o.Status == statusNeeded);
                // When nothing matches, the empty list created above is returned rather than null.
                if (badeFilesFromDb.Any())
                {
                    results = badeFilesFromDb.Select(o => o.BatchId).ToList();
                }

                return results;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Cleaner job: Rsu batches in Done status whose content rows are all Done. All is true for
        /// an empty set, so a Done Rsu batch with no content rows also qualifies.
        /// </summary>
        private List<Guid> GetBatchFilesIdsForFileCleanerJob()
        {
            try
            {
                var results = new List<Guid>();

                var panelBatchFileCommandType = PanelBatchFileCommandTypeEnum.Rsu.ToDbString();
                var batchCommandReferencesStatusNeeded = BatchCommandReferencesStatus.Done.ToDbString();
                var batchFileContentStatus = BatchFileContentStatus.Done.ToDbString();
                using var ctx = new HC_DBEntities();
                var badeFilesFromDb = ctx.BatchCommandReferences
                    .Where(o => o.Status == batchCommandReferencesStatusNeeded &&
                                o.CommandType == panelBatchFileCommandType &&
                                o.BatchFileContents.All(b => b.FileStatus == batchFileContentStatus));

                if (badeFilesFromDb.Any())
                {
                    results = badeFilesFromDb.Select(o => o.BatchId).ToList();
                }
                return results;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Setter job: Rsu batches in ReadyForFtp status whose content rows are all Ready. As with
        /// the cleaner, a batch with no content rows passes the All test.
        /// </summary>
        private List<Guid> GetBatchFilesIdsForFileSetterJob()
        {
            try
            {
                var results = new List<Guid>();
                var batchCommandReferencesStatusNeeded = BatchCommandReferencesStatus.ReadyForFtp.ToDbString();
                var batchFileContentStatus = BatchFileContentStatus.Ready.ToDbString();
                var panelBatchFileCommandType = PanelBatchFileCommandTypeEnum.Rsu.ToDbString();
                using var ctx = new HC_DBEntities();
                var badeFilesFromDb = ctx.BatchCommandReferences
                    .Where(o => o.Status == batchCommandReferencesStatusNeeded &&
                                o.CommandType == panelBatchFileCommandType &&
                                o.BatchFileContents.All(b => b.FileStatus == batchFileContentStatus));

                if (badeFilesFromDb.Any())
                {
                    results = badeFilesFromDb.Select(o => o.BatchId).ToList();
                }
                return results;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Returns the tracked entity or null. Because the entity belongs to ctx, edits made to it
        /// are saved by that same context's SaveChanges.
        /// </summary>
        private BatchCommandReferences GetBatchCommandReferenceByBatchId(HC_DBEntities ctx,
            Guid messageBatchId)
        {
            try
            {
                return ctx.BatchCommandReferences.FirstOrDefault(o => o.BatchId == messageBatchId);
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Same as the Guid lookup but matches the integer Id column; returns null when no row has
        /// that Id.
        /// </summary>
        private BatchCommandReferences GetBatchCommandReferenceByBatchDbIdentifier(HC_DBEntities ctx,
            int id)
        {
            try
            {
                return ctx.BatchCommandReferences.FirstOrDefault(o => o.Id == id);
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Pairs the unpaged match count with the page of rows. Commands starts as an empty list,
        /// so it is never null even when nothing is assigned.
        /// </summary>
        private class GetBatchesByFilterResult
        {
            public int ResultCount { get; set; }
            public List<BatchCommandReferences> Commands { get; set; }
            public GetBatchesByFilterResult()
            {
                Commands = new List<BatchCommandReferences>();
            }
        }

        /// <summary>
        /// Builds one composable query from the filter and runs it twice, once for the count and
        /// once for the page. Example: 25 matches with Skip 20 and Take 10 give ResultCount 25 and
        /// five rows. Each list filter applies only when its list is non-null and non-empty.
        /// </summary>
        private GetBatchesByFilterResult GetBatchesByFilter(HC_DBEntities ctx, IBatchesFilter batchesFilter)
        {
            try
            {
                var result = new GetBatchesByFilterResult();
                // An unset FromDate (DateTime.MinValue) leaves the lower bound at MinValue.
                var fromDateTime = batchesFilter.DateRangeFilter.FromDate != DateTime.MinValue ? 
                    batchesFilter.DateRangeFilter.FromDate : DateTime.MinValue;

                // An unset ToDate becomes DateTime.MaxValue, so an empty range matches every date.
                var toDateTime = batchesFilter.DateRangeFilter.ToDate != DateTime.MinValue ? 
                    batchesFilter.DateRangeFilter.ToDate : DateTime.MaxValue;

                // Both bounds are strict, so a batch created exactly at FromDate or ToDate is
                // excluded. A CreatedByUserIdFilter of 0 turns off the creator filter.
                var commands = ctx.BatchCommandReferences.Where(o => o.CreatedDate > fromDateTime &&
                                                                     o.CreatedDate < toDateTime && 
                                                                     (batchesFilter.CreatedByUserIdFilter == 0 || 
                                                                      o.CreatedBy == batchesFilter.CreatedByUserIdFilter));
                if (batchesFilter.UserIdsList != null && batchesFilter.UserIdsList.Any())
                {
                    // UserIdsList is matched against ModifiedBy, the last user who changed the
                    // batch, not against CreatedBy.
                    commands = commands.Where(o => batchesFilter.UserIdsList.Contains(o.ModifiedBy));
                }

                if (batchesFilter.BatchStatusFilter != null &&
                    batchesFilter.BatchStatusFilter.Any())
                {
                    // BatchStatusFilter holds stored status strings and is compared to Status
                    // as-is, without converting through the enum.
                    commands = commands.Where(o => batchesFilter.BatchStatusFilter.Contains(o.Status));
                }

                if (batchesFilter.BatchIdsFilter != null && 
                    batchesFilter.BatchIdsFilter.Any())
                {
                    commands = commands.Where(o => batchesFilter.BatchIdsFilter.Contains(o.BatchId));
                }

                // Keeps only batches that have at least one panel among the panels matching the
                // range, vendor, id and group criteria. If no panel matches, the id array is empty
                // and every batch is excluded.
                if (batchesFilter.HasPanelFilterParameters())
                {
                    var panelFilter = CreatePanelFilter(batchesFilter);
                    var panels = GetPanelsByFilters(panelFilter, ctx);
                    var panelsIds = panels.Select(o => o.CpId).ToArray();

                    if (panelsIds != null)
                    {
                        commands = commands.Where(o => o.BatchCommandPanels.Any(x => panelsIds.Contains(x.CpTbl.CpId)));
                    }
                }

                // Newest first. The order must be set before Skip and Take so that pages are taken
                // from a defined order.
                commands = commands.OrderByDescending(o => o.CreatedDate);
                // The count is taken before paging so that ResultCount reflects all matches.
                result.ResultCount = commands.Count();
                // A null Skip or Take leaves that side unpaged; with both null, every match is
                // returned.
                var commandsSkip = batchesFilter.Skip;
                if (commandsSkip != null)
                {
                    commands = commands.Skip((int)commandsSkip);
                }
                
                var commandsTake = batchesFilter.Take;
                if (commandsTake != null)
                {
                    commands = commands.Take((int)commandsTake);
                }

                result.Commands = commands.ToList();

                return result;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Copies the filter's range, vendor, panel id and group criteria onto a freshly resolved
        /// panel search filter. The lists are assigned, not copied, so both filters refer to the
        /// same collections.
        /// </summary>
        private IPanelSearchFilter CreatePanelFilter(IBatchesFilter batchesFilter)
        {
            try
            {
                var panelFilter = IocManager.Instance.Resolve<IPanelSearchFilter>();
                panelFilter.AccountRanges = batchesFilter.AccountRanges;
                panelFilter.MobilePhoneNumberRanges = batchesFilter.MobilePhoneNumberRanges;
                panelFilter.SerialNumberRanges = batchesFilter.SerialNumberRanges;
                panelFilter.Vendors = batchesFilter.VendorIdsList;
                panelFilter.PanelIds = batchesFilter.PanelIdsFilter;
                panelFilter.Groups = batchesFilter.VendorGroupsList;

                return panelFilter;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Copies scalar columns, then file content, panels and attributes, onto an already
        /// resolved data object. It needs the row's User, BatchCommandPanels and
        /// BatchCommandAttributes navigations, so it must run while the owning context is open.
        /// </summary>
        private void FillBatchFileDataFromCommandRow(IBasePanelBatchFileData batchFileData,
            BatchCommandReferences command)
        {
            try
            {
                batchFileData.BatchId = command.BatchId;
                batchFileData.DbId = command.Id;
                batchFileData.FilePath = command.FilePath;
                batchFileData.FileName = command.FileName;
                // Parsed case-insensitively, like the other status columns read in this class.
                batchFileData.BatchCommandReferencesStatus = (BatchCommandReferencesStatus)Enum.Parse(
                        typeof(BatchCommandReferencesStatus),
                        command.Status, true);

                batchFileData.PanelBatchFileCommandType = GetBatchCommandTypeFromDb(command);
                // Shown as first name, a space, then last name of the row's User.
                batchFileData.ModifiedByUserName = $"{command.User.FirstName} {command.User.LastName}";
                batchFileData.UpdatedDate = command.UpdatedDate;
                batchFileData.Description = command.Description;
                batchFileData.CreatedDate = command.CreatedDate;
                
                // Passes the command type parsed on the line above, which selects how the content
                // is loaded.
                FillBatchFileContentsData(command, batchFileData.PanelBatchFileCommandType, batchFileData);

                // When the batch has no panel rows, the collection is left as the resolved object
                // had it.
                if (command.BatchCommandPanels.Any())
                {
                    batchFileData.BatchPanelsCollection =
                        GetBatchCommandPanelsCollectionFromDb(command.BatchCommandPanels);
                }

                if (batchFileData is IPanelBatchFileDataCommand)
                {
                    var batchFileDataCommand = batchFileData as IPanelBatchFileDataCommand;
                    // A new list is assigned on every fill, so attributes already on the object
                    // are replaced, not appended to.
                    batchFileDataCommand.Attributes = new List<IPanelBatchFileDataAttribute>();
                    foreach (var arg in command.BatchCommandAttributes)
                    {
                        var argument = IocManager.Instance.Resolve<IPanelBatchFileDataAttribute>();
                        // Parsed without ignoreCase, so the stored key must match the enum name
                        // exactly as SetBatchCommand wrote it with ToString.
                        argument.Key = (BatchFilePanelCommandArgumentCodesEnum)Enum.Parse(
                            typeof(BatchFilePanelCommandArgumentCodesEnum), arg.AttributeKey);
                        argument.Value = arg.AttributeValue;
                        argument.CommandArgumentGuid = arg.CommandArgumentGuid;
                        batchFileDataCommand.Attributes.Add(argument);
                    }
                }
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Case-insensitive parse of the stored command type. An unknown string throws and is
        /// wrapped like any other failure.
        /// </summary>
        private PanelBatchFileCommandTypeEnum GetBatchCommandTypeFromDb(BatchCommandReferences command)
        {
            try
            {
                var commandType = (PanelBatchFileCommandTypeEnum)Enum.Parse(typeof(PanelBatchFileCommandTypeEnum),
                    command.CommandType, true);

                return commandType;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Converts each panel row through GetBatchCommandPanelDataFromDb into a collection
        /// resolved from the container, keeping the input order.
        /// </summary>
        private IBatchPanelsCollection GetBatchCommandPanelsCollectionFromDb(IEnumerable<BatchCommandPanels> commandPanels)
        {
            try
            {
                var panelsCollection = IocManager.Instance.Resolve<IBatchPanelsCollection>();
                foreach (var commandPanel in commandPanels)
                {
                    var panel = GetBatchCommandPanelDataFromDb(commandPanel);
                    panelsCollection.Add(panel);
                }
                return panelsCollection;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Builds one panel's data object from its row. It reads the CpTbl navigation for the
        /// account number, and makes one vendor lookup per panel row through that account.
        /// </summary>
        private IBatchCommandPanelData GetBatchCommandPanelDataFromDb(BatchCommandPanels panelRow)
        {
            try
            {
                var panelData = IocManager.Instance.Resolve<IBatchCommandPanelData>();
                panelData.BatchPanelStatus = (BatchPanelStatus)Enum.Parse(typeof(BatchPanelStatus),
                    panelRow.Status, true);
                panelData.PanelId = panelRow.PanelId;
                panelData.CreatedDate = panelRow.CreatedDate;
                panelData.UpdatedDate = panelRow.UpdatedDate;
                panelData.AccountNumber = panelRow.CpTbl.Account;
                panelData.RetryCount = panelRow.PanelSessionTransmissionRetriesCounter;
                panelData.MaxRetryCount = panelRow.CommandPanelSessionRetriesCounter;
                panelData.Description = panelRow.Description;
                panelData.VendorId = _vendorsDal.GetVendorIdByAccountId(panelRow.CpTbl.Account);
                panelData.VendorName = "Vendor_Name_From_New_Vendors_Table_TBD";
                return panelData;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// For Rsu and ConfigurationFile batches, the batch data object itself receives the content
        /// through IBatchFileContentData. The cast throws if the resolved object does not implement
        /// the expected interface.
        /// </summary>
        private void FillBatchFileContentsData(BatchCommandReferences command,
            PanelBatchFileCommandTypeEnum commandType,
            IBasePanelBatchFileData panelBatchFileData)
        {
            try
            {
                IBatchFileContentData batchFileData = null;
                switch (commandType)
                {
                    case PanelBatchFileCommandTypeEnum.Rsu:
                        batchFileData = (IPanelBatchFileDataRsu)panelBatchFileData;
                        break;
                    case PanelBatchFileCommandTypeEnum.ConfigurationFile:
                        batchFileData = (IPanelBatchFileDataConfigurationFile)panelBatchFileData;
                        break;
                    case PanelBatchFileCommandTypeEnum.Command:
                        break;
                }

                // Only the first content row is read; SetBatchCommand writes at most one per
                // batch.
                if (command.BatchFileContents.Any())
                {
                    batchFileData.BatchFileContentStatus =
                       (BatchFileContentStatus)Enum.Parse(typeof(BatchFileContentStatus),
                        command.BatchFileContents.First().FileStatus, true);

                    // LoadFromString reads back the text that ContentAsString produced when the
                    // batch was saved.
                    batchFileData.LoadFromString(command.BatchFileContents.First().FileContent);
                    if (commandType == PanelBatchFileCommandTypeEnum.Rsu
                        && batchFileData is IPanelBatchFileDataRsu)
                    {
                        var rsuFileTypeString = command.BatchFileContents.First().FileType;
                        // An empty or null stored FileType leaves the object's FileType at
                        // whatever value it already had.
                        if (!string.IsNullOrEmpty(rsuFileTypeString))
                        {
                            (batchFileData as IPanelBatchFileDataRsu).FileType =
                                (RsuFileTypesEnum)Enum.Parse(typeof(RsuFileTypesEnum),
                                    rsuFileTypeString, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Snapshots a content row before its status changes. It is added to the context only, and
        /// the caller's SaveChanges writes it.
        /// </summary>
        private void AddRowToBatchFileContentsHistoryTable(BatchFileContents fileContent, HC_DBEntities ctx)
        {
            try
            {
                ctx.BatchFileContentsHistory.Add(
                    new BatchFileContentsHistory
                    {
                        FileStatus = fileContent.FileStatus,
                        BatchFileContentsId = fileContent.Id,
                        FileContent = fileContent.FileContent,
                        FileType = fileContent.FileType,
                        CreatedDate = _dateTimeProviderDataAccess.GetDbUtcTime()
                    });
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Snapshots a panel row with the caller's timestamp, so the history time equals the
        /// UpdatedDate given to the panel.
        /// </summary>
        private void AddRowToBatchCommandPanelsHistoryTable(BatchCommandPanels panelBatch,
            HC_DBEntities ctx,
            DateTime updateDate)
        {
            try
            {
                ctx.BatchCommandPanelsHistory.Add(
                    new BatchCommandPanelsHistory
                    {
                        Status = panelBatch.Status,
                        CreatedDate = updateDate,
                        PanelId = panelBatch.PanelId,
                        Description = panelBatch.Description,
                        BatchCommandPanelsId = panelBatch.Id,
                        CommandPanelSessionRetriesCounter = panelBatch.CommandPanelSessionRetriesCounter,
                        PanelSessionTransmissionRetriesCounter = panelBatch.PanelSessionTransmissionRetriesCounter
                    });
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Captures Status, ModifiedBy, FilePath and the other fields before the caller overwrites
        /// them. It is saved by the caller's SaveChanges.
        /// </summary>
        private void AddRowToBatchCommandReferencesHistoryTable(HC_DBEntities ctx,
            BatchCommandReferences command)
        {
            try
            {
                ctx.BatchCommandReferencesHistory.Add(
                    new BatchCommandReferencesHistory
                    {
                        BatchId = command.BatchId,
                        Status = command.Status,
                        BatchCommandReferencesId = command.Id,
                        CommandType = command.CommandType,
                        FileName = command.FileName,
                        FilePath = command.FilePath,
                        ModifiedBy = command.ModifiedBy,
                        CreatedDate = _dateTimeProviderDataAccess.GetDbUtcTime()
                    });
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Selects work for a command-manager cycle. Batches already named by any process-job row
        /// are skipped, and so are panels claimed by any job. Batches are visited oldest first, and
        /// panels taken by an earlier batch are added to the claimed set. Example: older batch A
        /// and newer batch B both hold runnable panel 7; A gets panel 7, and B appears only if it
        /// has other eligible panels. A panel therefore appears in at most one item per call.
        /// </summary>
        public IPanelBatchCommandJobBatchesCollection GetCommandManagerJobBatches()
        {
            try
            {
                var results = IocManager.Instance.Resolve<IPanelBatchCommandJobBatchesCollection>();
                // Converts the eligible statuses to their stored strings so they can be compared
                // with the Status column in the query.
                var batchStatusValuesToFind = BatchFileEnumsExtensions.GetBatchCommandReferencesStatusValuesForCommandManagerJob()
                    .Select(o =>
                    {
                        return o.ToDbString();
                    })
                    .ToList();

                using var ctx = new HC_DBEntities();
                // All job rows are loaded into memory once and used both for the batch exclusion
                // and the panel exclusion.
                var jobs = ctx.BatchCommandActivityProcessJob.ToList();
                var batchIdsInProgress = jobs.Select(o => o.BatchId).Distinct().ToHashSet();

                var commands = ctx.BatchCommandReferences
                    .Where(o => !batchIdsInProgress.Contains(o.BatchId) &&
                                batchStatusValuesToFind.Contains(o.Status))
                    .ToList();

                // Jobs with a null panel collection are skipped; the rest contribute every panel
                // id they hold.
                var panelsInProgress = jobs.Where(o => o.BatchCommandActivityProcessJobPanels != null)
                   .Select(o => o.BatchCommandActivityProcessJobPanels.Select(x => x.PanelId))
                   .SelectMany(o => o)
                   .ToHashSet();
                
                // Sorting by CreatedDate gives older batches first claim on shared panels.
                foreach (var command in commands.OrderBy(o => o.CreatedDate))
                {
                    if (command.BatchCommandPanels != null)
                    {
                        var panelsInCommand = command.BatchCommandPanels
                            .Where(o => !panelsInProgress.Contains(o.PanelId))
                            .ToList();

                        if (panelsInCommand.Any())
                        {
                            // After removing claimed panels, FilterByCanRunStatus decides which
                            // remaining panels may run. A batch whose panels are all filtered out
                            // produces no item.
                            var panelCollection = GetBatchCommandPanelsCollectionFromDb(panelsInCommand)
                                .FilterByCanRunStatus();

                            if (panelCollection.Any())
                            {
                                var item = IocManager.Instance.Resolve<IPanelBatchCommandJobBatchItem>();
                                item.Id = command.Id;
                                item.BatchId = command.BatchId;
                                item.PanelBatchFileCommandType = (PanelBatchFileCommandTypeEnum)Enum.Parse(
                                    typeof(PanelBatchFileCommandTypeEnum),
                                    command.CommandType, true);
                                item.CreateUtc = command.CreatedDate;
                                item.UpdatedUtc = command.UpdatedDate;
                                item.BatchPanelsCollection = panelCollection;

                                // Claims these panels for the rest of this pass so that newer
                                // batches cannot take them.
                                foreach (var panelForCommand in panelCollection)
                                {
                                    panelsInProgress.Add(panelForCommand.PanelId);
                                }

                                results.Add(item);
                            }
                        }
                    }
                }
                return results;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Records the claim for items chosen by GetCommandManagerJobBatches. Each item gets one
        /// job row with the caller's ProcessJobId and one child row per panel id, all with the same
        /// timestamp and one save. Until these rows are deleted, the next selection skips these
        /// batches and panels.
        /// </summary>
        public void SetCommandManagerJobsStarted(IPanelBatchCommandJobBatchItemForMessageCollection batchCommandJobBatchItemForMessages)
        {
            try
            {
                using var ctx = new HC_DBEntities();
                var updatedDate = _dateTimeProviderDataAccess.GetDbUtcTime();
                foreach (var batchCommandJobBatchItem in batchCommandJobBatchItemForMessages)
                {
                    var job = new BatchCommandActivityProcessJob
                    {
                        Id = batchCommandJobBatchItem.ProcessJobId,
                        BatchId = batchCommandJobBatchItem.BatchId,
                        CreatedUtc = updatedDate
                    };
                    ctx.BatchCommandActivityProcessJob.Add(job);
                    foreach (var panelId in batchCommandJobBatchItem.PanelIds)
                    {
                        var panelForProcessJub = new BatchCommandActivityProcessJobPanels
                        {
                            Id = Guid.NewGuid(),
                            PanelId = panelId,
                            CreatedUtc = updatedDate,
                            BatchCommandActivityProcessJob = job
                        };
                        ctx.BatchCommandActivityProcessJobPanels.Add(panelForProcessJub);
                    }
                }
                ctx.SaveChanges();
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Deletes the job rows that match both BatchId and ProcessJobId for each item, children
        /// first, in one save. Items with no matching row contribute nothing.
        /// </summary>
        public void DeleteCommandManagerJobMessages(IPanelBatchCommandJobBatchItemForMessageCollection batchCommandJobBatchItemForMessages)
        {
            try
            {
                using var ctx = new HC_DBEntities();

                var rowsToRemove = new List<BatchCommandActivityProcessJob>();
                foreach (var batchItemForMessage in batchCommandJobBatchItemForMessages)
                {
                    var batchJobRow = ctx.BatchCommandActivityProcessJob.Where(
                        o => o.BatchId == batchItemForMessage.BatchId &&
                        o.Id == batchItemForMessage.ProcessJobId);

                    // AddRange runs the query immediately, so each item's matches are collected
                    // before the next item is processed.
                    rowsToRemove.AddRange(batchJobRow);
                }

                RemoveBatchCommandActivityProcessJobRows(ctx, rowsToRemove);

                ctx.SaveChanges();
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Applies one cycle's per-panel results to a batch. An unknown batch id saves nothing, and
        /// result items whose panel is not in the batch are ignored. Unlike UpdateBatchIdStatus,
        /// the history row here is written after the update, so it records the new state.
        /// </summary>
        public void SetCommandManagerJobResults(IBasePanelBatchFileData batchFileData,
            IPanelCommandManagerStateHandleResult result)
        {
            try
            {
                using var ctx = new HC_DBEntities();
                var batchRow = GetBatchCommandReferenceByBatchId(ctx, batchFileData.BatchId);

                if (batchRow != null)
                {
                    var updated = _dateTimeProviderDataAccess.GetDbUtcTime();

                    foreach (var panelResultItem in result)
                    {
                        var panelRow = batchRow.BatchCommandPanels.FirstOrDefault(o => o.PanelId == panelResultItem.PanelId);

                        if (panelRow != null)
                        {
                            UpdateBatchCommandPanelStatusByResult(ctx, panelResultItem, panelRow, updated);
                            // Runs after the update on purpose, so the history row holds the new
                            // status, counters and description.
                            AddPanelHistoryRow(ctx, panelRow, updated);
                        }
                    }

                    ctx.SaveChanges();
                }
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Always overwrites UpdatedDate and Description. If the retry logic has already marked the
        /// panel FailedNoConnection, the result's own status transition is skipped. Otherwise
        /// GetNewStatus maps the panel's current parsed status to the next one.
        /// </summary>
        private void UpdateBatchCommandPanelStatusByResult(HC_DBEntities ctx,
            IPanelCommandManagerStateHandleResultItem panelResultItem,
            BatchCommandPanels panelRow,
            DateTime updated)
        {
            try
            {
                var isStatusUpdated = false;
                panelRow.UpdatedDate = updated;
                panelRow.Description = panelResultItem.ResultDescription;
                if (panelResultItem.ShouldUpdateRetry())
                {
                    isStatusUpdated = UpdateRetryAndMaxRetryCount(ctx, panelRow);
                }

                if (!isStatusUpdated)
                {
                    var currentStatus =
                        (BatchPanelStatus)Enum.Parse(typeof(BatchPanelStatus), panelRow.Status, true);

                    var newStatus = panelResultItem.GetNewStatus(currentStatus).ToDbString();
                    panelRow.Status = newStatus;
                }
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Advances the two retry counters under the vendor limits and returns true only when it
        /// has set FailedNoConnection. Example with limits of 2 transmissions and 3 sessions:
        /// counters (transmission 1, session 0) become 2 and then roll over to (0, 1), returning
        /// false. At session 2, the check 2 + 1 &lt; 3 fails, so the panel is failed and the method
        /// returns true.
        /// </summary>
        private bool UpdateRetryAndMaxRetryCount(HC_DBEntities ctx, BatchCommandPanels panelRow)
        {
            try
            {
                var shouldUpdate = false;
                // Vendor settings are read once for each limit below, so each call makes two
                // settings lookups plus this vendor-id lookup.
                var vendorId = _vendorsDal.GetVendorIdByPanelId(panelRow.PanelId);
                var maximumCommandTransmissionsPerPanelSession = GetMaximumCommandTransmissionsPerPanelSessionForVendor(vendorId);
                var maximumPanelSessionsPerCommand = GetMaximumPanelSessionsPerCommandForVendor(vendorId);
                // Increments only while below the limit, so the transmission counter never exceeds
                // it.
                if (panelRow.PanelSessionTransmissionRetriesCounter < maximumCommandTransmissionsPerPanelSession)
                {
                    panelRow.PanelSessionTransmissionRetriesCounter++;
                }

                // Equality marks the end of a panel session: either a new session starts with the
                // transmission counter reset to 0, or the panel is failed.
                if (panelRow.PanelSessionTransmissionRetriesCounter == maximumCommandTransmissionsPerPanelSession)
                {
                    // The + 1 counts the session now ending. With a limit of 3, the session
                    // counter goes 0, 1, 2, and the panel fails when the third session runs out.
                    if ((panelRow.CommandPanelSessionRetriesCounter + 1) < maximumPanelSessionsPerCommand)
                    {
                        panelRow.CommandPanelSessionRetriesCounter++;
                        panelRow.PanelSessionTransmissionRetriesCounter = 0;
                    }
                    else
                    {
                        panelRow.Status = BatchPanelStatus.FailedNoConnection.ToDbString();
                        shouldUpdate = true;
                    }
                }

                return shouldUpdate;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Copies the panel row's current values into a new history row with the caller's
        /// timestamp. It is saved by the caller.
        /// </summary>
        private void AddPanelHistoryRow(HC_DBEntities ctx, BatchCommandPanels panelRow, DateTime updated)
        {
            try
            {
                var panelHistory = new BatchCommandPanelsHistory();
                panelHistory.BatchCommandPanelsId = panelRow.Id;
                panelHistory.PanelId = panelRow.PanelId;
                panelHistory.Status = panelRow.Status;
                panelHistory.PanelSessionTransmissionRetriesCounter = panelRow.PanelSessionTransmissionRetriesCounter;
                panelHistory.CommandPanelSessionRetriesCounter = panelRow.CommandPanelSessionRetriesCounter;
                panelHistory.Description = panelRow.Description;
                panelHistory.CreatedDate = updated;
                ctx.BatchCommandPanelsHistory.Add(panelHistory);
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Removes the job rows matching this single item's batch id and job id, releasing its
        /// batch and panels for the next selection. If nothing matches, the save has nothing to
        /// write.
        /// </summary>
        public void CommandManagerJobMessageFinished(IPanelBatchCommandJobBatchItemForMessage batchCommandJobBatchItem)
        {
            try
            {
                using var ctx = new HC_DBEntities();
                var batchJobRow = ctx.BatchCommandActivityProcessJob.Where(
                        o => o.BatchId == batchCommandJobBatchItem.BatchId &&
                        o.Id == batchCommandJobBatchItem.ProcessJobId)
                    .ToList();

                RemoveBatchCommandActivityProcessJobRows(ctx, batchJobRow);

                ctx.SaveChanges();
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Returns a new empty PanelConfigurationAttributes when the panel has no row under the
        /// fixed key. Otherwise the object returned by LoadFromString replaces it.
        /// </summary>
        public PanelConfigurationAttributes GetPanelConfigurationAttributesForPanel(int panelId)
        {
            try
            {
                var result = new PanelConfigurationAttributes();
                using var ctx = new HC_DBEntities();
                var panelConfigDb = ctx.PanelAttributes.FirstOrDefault(o => o.PanelId == panelId &&
                    o.AttributeKey == PanelInformationRecordPanelConfigurationAttributeCollection.PanelAdditionalAttributesKeyName);

                if (panelConfigDb != null)
                {
                    result = result.LoadFromString(panelConfigDb.AttributeValue);
                }
                return result;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Maps an integer Id to its Guid; returns Guid.Empty when no row has that Id.
        /// </summary>
        public Guid GetBatchIdByDbIdentifier(int batchIdentifier)
        {
            try
            {
                using var ctx = new HC_DBEntities();
                var result = Guid.Empty;
                var batch = GetBatchCommandReferenceByBatchDbIdentifier(ctx, batchIdentifier);
                if (batch != null)
                {
                    result = batch.BatchId;
                }
                return result;
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }

        /// <summary>
        /// Removes each job's panel rows before the job rows themselves, both through the same
        /// context. The caller saves; an empty list changes nothing.
        /// </summary>
        private void RemoveBatchCommandActivityProcessJobRows(HC_DBEntities ctx,
            List<BatchCommandActivityProcessJob> rowsToRemove)
        {
            try
            {
                if (rowsToRemove.Any())
                {
                    ctx.BatchCommandActivityProcessJobPanels.RemoveRange(
                        rowsToRemove.Select(o => o.BatchCommandActivityProcessJobPanels).SelectMany(o => o));
                    ctx.BatchCommandActivityProcessJob.RemoveRange(rowsToRemove);
                }
            }
            catch (Exception e)
            {
                throw EventLogExceptionActivity.DataAccessExceptionEventLogActivity(e);
            }
        }
    }
}
