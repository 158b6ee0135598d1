/*
 * Splits panels into groups of a configured bulk size and publishes one offline-check message per
 * group through the "TimerEngine" publisher proxy. ExecuteJob asks the panels data manager for the
 * groups, turns each one into a payload, wraps it with the server message builder, and publishes
 * it to a fixed binding key. The parameters class fills PanelsBulkSize from the "BulkSize" entry
 * when it is initialised, and ExecuteJob reads that size when it requests the groups.
 */
using System.Collections.Generic;
using BL.Maintenance.Timer.Jobs.Base;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.PairedDeviceOfflineJob;

namespace BL.Maintenance.Timer.Jobs.PairedDeviceOfflineJob
{
    public class PairedDeviceOfflineTimerJob : TimerJobBase<ITimerJobPairedDeviceOfflineParameters>
    {
        /// <summary>
        /// Returned by GetJobIdentifier, so this string names the job to the base class.
        /// </summary>
        private const string JobIdentifier = "PairedDeviceOfflineTimerJob";
        private const string MessageBindingKey = "PanelOfflineAdl";


        private readonly IPanelsDataManagerAdl _panelsDataManager;
        private readonly IServerMessageBuilder _serverMessageBuilder;


        public PairedDeviceOfflineTimerJob(ITimerJobsHandler timerEngineHandler, IServiceBrokerCache serviceBrokerCache, IPanelsDataManagerAdl panelsDataManager, IServerMessageBuilder serverMessageBuilder, IServerMessagePayloadFactory serverMessagePayloadFactory)
            : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
        {
            _panelsDataManager = panelsDataManager;
            _serverMessageBuilder = serverMessageBuilder;
        }


        protected override bool ExecuteJob()
        {
            // The using block disposes the proxy on every exit, including the early false return.
            using (IPaganiniPublisherProxy publisher = ServiceBrokerCache.GetPublisherProxy("TimerEngine"))
            {
                // Parameters is cast to IPanleBulkSizeJobParameter, so a parameters object that
                // does not implement it throws InvalidCastException here.
                foreach (var panelGroup in _panelsDataManager.GetPanelsGroups(((IPanleBulkSizeJobParameter) Parameters).PanelsBulkSize))
                {
                    IPanelGroupsServerMessagePayload messagePayload = BuildMessagePayload(panelGroup);

                    IServerMessage message = _serverMessageBuilder.Build(messagePayload);

                    // Every group goes to the same binding key, so one consumer binding receives
                    // all offline-check groups. A rejected group ends the run as failed.
                    if (publisher.Publish(message, new List<string>(new[] { MessageBindingKey })).Result.IsAnyResponseNotSuccess())
                        return false;
                }

                // The job reports success once all groups are published.
                return true;
            }
        }

        private IPanelGroupsServerMessagePayload BuildMessagePayload(IPanelListBulkGroup panelGroup)
        {
            // The payload comes from the IoC container, so its concrete type depends on the
            // container's registration.
            IPanelGroupsServerMessagePayload messagePayload = IocManager.Instance.Resolve<IPanelGroupsServerMessagePayload>();

            messagePayload.PanelsCount = panelGroup.PanelsCount;
            messagePayload.StartPanelId = panelGroup.StartPanelId;
            messagePayload.EndPanelId = panelGroup.EndPanelId;
            // Only GroupType is fixed; the count and id range are copied straight from the group.
            messagePayload.GroupType = PanelGroupsPayloadTypesEnum.PanelOfflineCheck;

            return messagePayload;
        }

        protected override string GetJobIdentifier()
        {
            return JobIdentifier;
        }

        /// <summary>
        /// Always true, so this job adds no run condition of its own.
        /// </summary>
        protected override bool ShouldRun()
        {
            return true;
        }
    }

    public class TimerJobPairedDeviceOfflineParameters : TimerJobParameters, ITimerJobPairedDeviceOfflineParameters
    {
        private int _panelsBulkSize;
        public TimerJobPairedDeviceOfflineParameters()
        {
        }

        public int PanelsBulkSize
        {
            get
            {
                return _panelsBulkSize;
            }

            set
            {
                _panelsBulkSize = value;
            }
        }

        protected override void InitInternal(Dictionary<string, string> parameters)
        {
            // Reads the "BulkSize" entry as an int into PanelsBulkSize, which sizes the panel
            // groups in ExecuteJob.
            PanelsBulkSize = LoadSingleParameter<int>(parameters, "BulkSize");
        }
    }
}
