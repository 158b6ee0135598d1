/*
 * Concrete timer job that takes all of its push-configuration behaviour from
 * PushConfigurationTaskReaderAdlTimerJob. Its primary constructor passes each dependency straight
 * to the base constructor. Its only addition is the identifier string that the base returns from
 * GetJobIdentifier.
 */
using LORRITOR.EnterpriseLibrary.Aspects.Logging.TimeDiff.Process;
using LORRITOR.EnterpriseLibrary.Aspects.Logging.TimeDiff.Service;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Maintenance.Timer.Jobs.PushConfigurationTaskReaderAdlJob
{
    [TimeDiffProcessLogPostSharp]
    [TimeDiffServiceLogPostSharp]
    public class PushConfigurationTaskReaderAdlTimerJobPro(ITimerJobsHandler timerEngineHandler,
                                     IPanelsDataManagerAdl panelsDataManager,
                                     IServerMessageBuilder serverMessageBuilder,
                                     IServiceBrokerCache serviceBrokerCache,
                                     IServerMessagePayloadFactory serverMessagePayloadFactory) : PushConfigurationTaskReaderAdlTimerJob(timerEngineHandler,
                                            panelsDataManager,
                                            serverMessageBuilder,
                                            serviceBrokerCache,
                                            serverMessagePayloadFactory)
    {
        /// <summary>
        /// Constant identifier string for this job, returned through the base GetJobIdentifier; it
        /// matches the base class name.
        /// </summary>
        protected override string JobIdentifier => "PushConfigurationTaskReaderAdlTimerJob";
    }
}
