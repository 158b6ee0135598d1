namespace BL.Maintenance.Timer.Jobs.PushConfigurationTaskReaderAdlJob
{
    using ServiceBroker.Infrastructure;
    using ServiceBroker.Infrastructure.Cache;
    using ServiceBroker.Infrastructure.Interfaces;
    using System.Collections.Concurrent;
    using System.Threading;
    using ElraRa.Infrastructure.Interfaces.Panel;
    using ElraRa.Infrastructure.Interfaces.Timer;

    /// <summary>
    /// Pers timer job
    /// </summary>
    public class PushConfigurationTaskReaderAdlTimerJobPers : PushConfigurationTaskReaderAdlTimerJob
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PushConfigurationTaskReaderAdlTimerJobPers"/> class
        /// </summary>
        /// <param name="timerEngineHandler">Timer engine handler</param>
        /// <param name="panelsDataManager">Panels data manager</param>
        /// <param name="serverMessageBuilder">Server message builder</param>
        /// <param name="serviceBrokerCache">Serivce Broker Cache</param>
        /// <param name="serverMessagePayloadFactory">Server Message Payload Factory</param>
        public PushConfigurationTaskReaderAdlTimerJobPers(ITimerJobsHandler timerEngineHandler, IPanelsDataManagerAdl panelsDataManager, IServerMessageBuilder serverMessageBuilder, IServiceBrokerCache serviceBrokerCache, IServerMessagePayloadFactory serverMessagePayloadFactory)
            : base(timerEngineHandler, panelsDataManager, serverMessageBuilder, serviceBrokerCache, serverMessagePayloadFactory)
        {
        }

        /// <summary>
        /// Gets: job identifier
        /// </summary>
        protected override string JobIdentifier
        {
            // This identifier is the only difference from the family variant. Both classes take
            // the same five dependencies and pass them to the base class unchanged.
            get
            {
                // Unlike the family variant, this literal matches the class name. Renaming the
                // class does not change it, so the two must be kept in step by hand if that
                // matters.
                return "PushConfigurationTaskReaderAdlTimerJobPers";
            }
        }
        
    }
}
