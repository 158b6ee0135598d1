/*
 * Timer job for the FileUpdater job type, registered as an ITimerJob service. It hands all of its
 * dependencies to the shared base and adds only an identifier and a job type.
 */
using PostSharp.Patterns.Diagnostics;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Maintenance.Timer.Jobs.FtpManager;

[Log(AttributeExclude = true), Service(typeof(ITimerJob))]
public class FtpManagerTimerJobFileUpdater: FtpManagerTimerJob
{
    public FtpManagerTimerJobFileUpdater(ITimerJobsHandler timerEngineHandler, 
        IServiceBrokerCache serviceBrokerCache,
        IServerMessageBuilder serverMessageBuilder,
        IBatchFileManager batchFileManager
        , IServerMessagePayloadFactory serverMessagePayloadFactory) : base(timerEngineHandler , 
        serviceBrokerCache , serverMessageBuilder , batchFileManager, serverMessagePayloadFactory)
    {}

    #region FtpManagerTimerJobBase Implementation

    protected override string JobIdentifier => "FtpManagerFileUpdaterTimerJob";
    /// <summary>
    /// Picks which batch ids are fetched and is also written into every payload this job publishes.
    /// </summary>
    protected override FtpManagerJobTypesEnum JobType => FtpManagerJobTypesEnum.FileUpdater;

    #endregion
}
