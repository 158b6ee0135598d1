/*
 * Splits pending command batches into bulks of panels, builds one server message for each bulk,
 * records the matching job items as started, and then publishes the messages one at a time. The
 * set of processed panels is shared across batches, so each later batch's filtering sees the
 * panels already queued in this run. The payload-to-job-item wait list ties the two phases
 * together: confirmed publishes remove their entries, and if any publish fails, the job items
 * still listed are deleted before the exception is rethrown. ShouldRun gates the whole job on a
 * dynamic enabled flag.
 */
using BL.Maintenance.Timer.Jobs.Base;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.PanelCommandManager;

namespace BL.Maintenance.Timer.Jobs.PanelCommandManager;

[CheckNullValues]
public class PanelCommandManagerTimerJob : TimerJobBase<IPanelCommandManagerTimerJobParameters>
{
  private const string JobIdentifier = "PanelCommandManagerTimerJob";
  private readonly ITimerJobDataAccess _timerJobDataAccess;
  private readonly IBatchFileManager _batchFileManager;
  private readonly IServerMessageBuilder _serverMessageBuilder;

  public PanelCommandManagerTimerJob(ITimerJobsHandler timerEngineHandler,
    IServiceBrokerCache serviceBrokerCache,
    ITimerJobDataAccess timerJobDataAccess,
    IServerMessageBuilder serverMessageBuilder,
    IServerMessagePayloadFactory serverMessagePayloadFactory, IBatchFileManager batchFileManager) : base(
    timerEngineHandler,
    serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
  {
    _timerJobDataAccess = timerJobDataAccess;
    _serverMessageBuilder = serverMessageBuilder;
    _batchFileManager = batchFileManager;
  }

  [TimerJobException]
  protected override bool ExecuteJob()
  {
    // Keyed by payload. After a confirmed publish the entry is removed, so on failure only the job
    // items for unconfirmed messages remain here.
    Dictionary<IServerMessagePayload, IPanelBatchCommandJobBatchItemForMessage> messageWaitList = new();
    IPanelBatchCommandJobBatchItemForMessageCollection jobCreationList =
      IocManager.Instance.Resolve<IPanelBatchCommandJobBatchItemForMessageCollection>();
    // Holds the panel ids already placed into a message during this run. It is passed to
    // GetFilteredPanelsAsBulk for each batch.
    HashSet<int> processedPanels = new();

    IPanelBatchCommandJobBatchesCollection batchCollection = _batchFileManager.GetCommandManagerJobBatches();

    List<IServerMessage> serverMessages = new();

    foreach (IPanelBatchCommandJobBatchItem batch in batchCollection)
    {
      IEnumerable<IBatchPanelsCollection> panelBulks =
        batch.GetFilteredPanelsAsBulk(processedPanels, Parameters.PanelsBulkSize);

      foreach (IBatchPanelsCollection panelCollection in panelBulks)
      {
        List<int> panelIds = panelCollection.Select(o => o.PanelId).ToList();

        // A fresh id for each bulk links the job item to its payload. For example, a batch split
        // into three bulks yields three process ids that share one BatchId.
        Guid processJobId = Guid.NewGuid();
        IPanelBatchCommandJobBatchItemForMessage messageBatchItem =
          IocManager.Instance.Resolve<IPanelBatchCommandJobBatchItemForMessage>();
        messageBatchItem.ProcessJobId = processJobId;
        messageBatchItem.BatchId = batch.BatchId;
        messageBatchItem.PanelIds = panelIds;
        jobCreationList.Add(messageBatchItem);

        IPanelCommandManagerServerMessagePayload serverMessagePayload =
          BuildMessagePayload(processJobId, batch.BatchId, panelIds);

        IServerMessage serverMessage = _serverMessageBuilder.Build(serverMessagePayload);
        serverMessages.Add(serverMessage);

        foreach (int panelId in panelIds)
        {
          // These ids are recorded so that the filtering for later batches receives the panels
          // this bulk already covers.
          processedPanels.Add(panelId);
        }

        // Dictionary.Add throws on a duplicate key, so each payload must be a distinct key.
        messageWaitList.Add(serverMessagePayload, messageBatchItem);
      }
    }

    // Every job is recorded as started before anything is published, which is why the catch block
    // has to delete the records for messages that were not confirmed.
    _batchFileManager.SetCommandManagerJobsStarted(jobCreationList);

    try
    {
      using IPaganiniPublisherProxy proxy = ServiceBrokerCache.GetPublisherProxy("PanelCommandManager");

      foreach (IServerMessage serverMessage in serverMessages)
      {
        // Blocks on each publish in turn; a response that is not a success counts as a failure,
        // like a thrown exception.
        bool isSuccess = proxy.Publish(serverMessage).Result.All(o => o.IsSuccessResponse());
        if (!isSuccess)
          throw new InvalidOperationException("Panel command manager message was not confirmed");

        // A message is dropped from the wait list only after its publish is confirmed, so whatever
        // remains maps to messages not confirmed as sent.
        messageWaitList.Remove(serverMessage.Payload);
      }
    }
    catch
    {
      // The collection is built from the leftover wait-list items only. Records for messages
      // already confirmed stay in place.
      IPanelBatchCommandJobBatchItemForMessageCollection messageCollection =
        IocManager.Instance.Resolve<IPanelBatchCommandJobBatchItemForMessageCollection>();
      messageCollection.AddRange(messageWaitList.Values);
      _batchFileManager.DeleteCommandManagerJobMessages(messageCollection);

      // A bare throw keeps the original exception and stack. The method reaches true only when
      // every message was confirmed.
      throw;
    }

    return true;
  }

  [TimerJobException]
  private IPanelCommandManagerServerMessagePayload BuildMessagePayload(Guid processJobId, Guid batchId,
    List<int> panelIds)
  {
    IPanelCommandManagerServerMessagePayload payload =
      IocManager.Instance.Resolve<IPanelCommandManagerServerMessagePayload>();
    payload.ProcessJobId = processJobId;
    payload.BatchId = batchId;
    payload.PanelIds = panelIds;
    return payload;
  }

  [TimerJobException]
  protected override bool ShouldRun()
  {
    // Loads the dynamic parameters by JobName on each check, so the enabled flag is read again for
    // every run.
    return _timerJobDataAccess.LoadDynamicParameter<ITimerJobDynamicParameters>(JobName).IsEnabled;
  }

  [TimerJobException]
  protected override string GetJobIdentifier()
  {
    return JobIdentifier;
  }
}
