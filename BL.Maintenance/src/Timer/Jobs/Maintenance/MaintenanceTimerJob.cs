/*
 * Publishes a maintenance message through the service broker each time the job runs, provided the
 * job is enabled. ShouldRun loads the job's dynamic parameters by JobName and returns their
 * IsEnabled flag. ExecuteJob resolves a payload from the IoC container, builds a server message
 * from it and publishes that message on the "Maintenance" publisher proxy. It returns false if any
 * of these steps throws.
 */
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Maintenance;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using System;
using BL.Maintenance.Timer.Jobs.Base;

namespace BL.Maintenance.Timer.Jobs.Maintenance
{
    public class MaintenanceTimerJob : TimerJobBase<IParametersMaintenanceTimerJob>
    {
        private const string JobIdentifier = "MaintenanceTimerJob";
        /// <summary>
        /// The same builder is also passed to the base constructor; this field lets ExecuteJob call
        /// it directly.
        /// </summary>
        private readonly IServerMessageBuilder _serverMessageBuilder;
        private readonly ITimerJobDataAccess _timerJobDataAccess;

        public MaintenanceTimerJob(ITimerJobsHandler timerEngineHandler, IServiceBrokerCache serviceBrokerCache, ITimerJobDataAccess timerJobDataAccess, IServerMessagePayloadFactory serverMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder) : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
        {
            _serverMessageBuilder = serverMessageBuilder;
            _timerJobDataAccess = timerJobDataAccess;
        }


        protected override bool ExecuteJob()
        {
            try
            {
                var messagePayload = BuildMessagePayload();
                var message = _serverMessageBuilder.Build(messagePayload);
                // The using block disposes the publisher proxy after the single publish.
                using (var publisher = ServiceBrokerCache.GetPublisherProxy("Maintenance"))
                {
                    // Reading Result blocks until the publish task finishes, so a faulted publish
                    // surfaces here as an exception and the method returns false.
                    var result = publisher.Publish(message).Result;
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(this, e, $"Failed caching data");
                return false;
            }
        }

        private IMaintenanceJobServerMessagePayload BuildMessagePayload()
        {
            // No fields are set here; the payload's contents are whatever the container supplies.
            var payload = IocManager.Instance.Resolve<IMaintenanceJobServerMessagePayload>();
            return payload;
        }

        protected override bool ShouldRun()
        {
            // Loaded on every check, so a change to the stored flag is seen the next time the job
            // is considered.
            var dynamicParameters = _timerJobDataAccess.LoadDynamicParameter<ITimerJobDynamicParameters>(base.JobName);
            return dynamicParameters.IsEnabled;
        }

        protected override string GetJobIdentifier()
        {
            return JobIdentifier;
        }
    }
}
