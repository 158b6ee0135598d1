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
    /// Family timer job
    /// </summary>
    public class PushConfigurationTaskReaderAdlTimerJobFamily : PushConfigurationTaskReaderAdlTimerJob
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PushConfigurationTaskReaderAdlTimerJobFamily"/> class
        /// </summary>
        /// <param name="timerEngineHandler">Timer engine handler</param>
        /// <param name="panelsDataManager">Panels data manager</param>
        /// <param name="serverMessageBuilder">Server message builder</param>
        /// <param name="serviceBrokerCache">Serivce Broker Cache</param>
        /// <param name="serverMessagePayloadFactory">Server Message Payload Factory</param>
        public PushConfigurationTaskReaderAdlTimerJobFamily(ITimerJobsHandler timerEngineHandler, IPanelsDataManagerAdl panelsDataManager, IServerMessageBuilder serverMessageBuilder, IServiceBrokerCache serviceBrokerCache, IServerMessagePayloadFactory serverMessagePayloadFactory)
            : base(timerEngineHandler, panelsDataManager, serverMessageBuilder, serviceBrokerCache, serverMessagePayloadFactory)
        {
        }

        /// <summary>
        /// Gets: job identifier
        /// </summary>
        protected override string JobIdentifier
        {
            // Overriding this identifier is the only thing that separates the family job from the
            // personal-service job; everything else, including the constructor, passes straight to
            // the shared base class.
            get
            {
                // This literal is the family job's identity, and it does not follow the class
                // name. Keep it distinct from the personal-service identifier, and change it only
                // together with whatever is keyed by it.
                return "PushConfigurationFamilyConfigFileHandlerTimerJob";
            }
        }
        
    }
}
