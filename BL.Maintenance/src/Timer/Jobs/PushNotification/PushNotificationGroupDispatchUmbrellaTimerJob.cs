/*
 * Concrete timer job that reuses the base group push-notification dispatch unchanged and gives it
 * a separate job identifier. The constructor forwards all dependencies to the base class.
 */
namespace BL.Maintenance.Timer.Jobs.PushNotification
{
    using ServiceBroker.Infrastructure.Cache;
    using ServiceBroker.Infrastructure.Interfaces;
    using ElraRa.Infrastructure.Interfaces.Panel;
    using ElraRa.Infrastructure.Interfaces.Timer;

    public class PushNotificationGroupDispatchUmbrellaTimerJob : PushNotificationGroupDispatchBaseTimerJob
    {
        public PushNotificationGroupDispatchUmbrellaTimerJob(ITimerJobsHandler timerEngineHandler, 
            IServiceBrokerCache serviceBrokerCache,
            IServerMessageBuilder serverMessageBuilder,
            IPanelsDataManagerAdl panelsDataManagerAdl,
            IServerMessagePayloadFactory serverMessagePayloadFactory) 
            : base(timerEngineHandler, serviceBrokerCache, serverMessageBuilder, panelsDataManagerAdl, serverMessagePayloadFactory)
        {
        }

        protected override string JobIdentifier
        {
            get
            {
                // GetJobIdentifier in the base returns this string, so it is what tells this job
                // apart from the Adl variant.
                return "PushNotificationGroupDispatchUmbrellaTimerJob";
            }
        }
    }
}
