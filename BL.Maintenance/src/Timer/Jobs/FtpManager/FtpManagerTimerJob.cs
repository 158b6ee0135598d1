/*
 * Base for timer jobs that publish one "FtpManager" server message per batch file id. ExecuteJob
 * asks the batch file manager for the ids that match the subclass's JobType. It puts each id and
 * that JobType into a payload resolved from the IoC container, builds a message from it, and
 * publishes it, waiting for each publish before moving on. Subclasses supply only an identifier
 * and a job type, and may override ShouldRunInternal to skip a run.
 */
using PostSharp.Patterns.Diagnostics;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using BL.Maintenance.Timer.Jobs.Base;
using ElraRa.Infrastructure.Interfaces.Timer.FtpManager;

namespace BL.Maintenance.Timer.Jobs.FtpManager;

[Log(AttributeExclude = true)]
public abstract class FtpManagerTimerJob : TimerJobBase<IFtpManagerTimerJobParameters>
{
    private readonly IServerMessageBuilder _serverMessageBuilder;
    private readonly IBatchFileManager _batchFileManager;

    protected FtpManagerTimerJob(ITimerJobsHandler timerEngineHandler,
         IServiceBrokerCache serviceBrokerCache, IServerMessageBuilder serverMessageBuilder ,IBatchFileManager
        batchFileManager, IServerMessagePayloadFactory serverMessagePayloadFactory)
        : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory , serverMessageBuilder)
    {
        _serverMessageBuilder = serverMessageBuilder;
        _batchFileManager = batchFileManager;
    }

    #region Abstract Properties

    protected abstract string JobIdentifier{ get; }
    protected abstract FtpManagerJobTypesEnum JobType{ get; }

    #endregion

    #region Protected Methods
    
    protected override bool ExecuteJob()
    {
        // The publisher proxy is disposed when the using block ends, after every batch has been
        // published.
        using (var producer = ServiceBrokerCache.GetPublisherProxy("FtpManager"))
        {
            foreach (var batchId in GetBatchIds())
            {
                var messagePayload = BuildMessagePayload(batchId);
                var message = _serverMessageBuilder.Build(messagePayload);
                // Reading Result blocks until the publish task completes, so a failed publish
                // throws here and the remaining batch ids are not sent.
                _ = producer.Publish(message).Result;
            }
            
            // Returns true even when no batch ids were found.
            return true;
        }
    }

    private IFtpManagerJobServerMessagePayload BuildMessagePayload(Guid batchId)
    {
        var messagePayload = IocManager.Instance.Resolve<IFtpManagerJobServerMessagePayload>();
        messagePayload.BatchId = batchId;
        messagePayload.JobType = JobType;
        return messagePayload;
    }

    protected override bool ShouldRun()  
    {
        return ShouldRunInternal();
    }

    /// <summary>
    /// Hook behind ShouldRun; the default lets every scheduled run proceed.
    /// </summary>
    protected virtual bool ShouldRunInternal()  
    {
        return true;
    }
    
    protected override string GetJobIdentifier()
    {
        return JobIdentifier;
    }
    
    #endregion
    
    public List<Guid> GetBatchIds()
    {
        // The job type is passed as the status filter.
        return _batchFileManager.GetBatchFilesIdsByStatus(JobType);
    }
}
