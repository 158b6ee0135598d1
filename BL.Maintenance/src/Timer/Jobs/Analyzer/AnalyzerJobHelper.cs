/*
 * Turns a list of bulk panel groups into analyzer message payloads, one per group and in the same
 * order. The public entry maps each group through a private builder, which gets a payload instance
 * from the IoC container and copies the group's start and end panel ids, start and end activity
 * ids, task id and process id onto it.
 */
using System.Collections.Generic;
using System.Linq;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace BL.Maintenance.Timer.Jobs.Analyzer
{
    public class AnalyzerJobHelper
    {
        public static List<IAnalyzerPanelGroupsServerMessagePayload> BuildMessagePayloads(List<IActivityProcessPanelListBulkGroup> panelGroups)
        {
            return panelGroups.Select(BuildMessagePayload).ToList();
        }

        private static IAnalyzerPanelGroupsServerMessagePayload BuildMessagePayload(IActivityProcessPanelListBulkGroup panelGroup)
        {
            // The payload is resolved once per group, so whether the instances are distinct
            // depends on how the container registers this interface.
            var messagePayload = IocManager.Instance.Resolve<IAnalyzerPanelGroupsServerMessagePayload>();

            messagePayload.StartPanelId = panelGroup.StartPanelId;
            messagePayload.EndPanelId = panelGroup.EndPanelId;
            messagePayload.StartActivityId = panelGroup.StartActivityId;
            messagePayload.EndActivityId = panelGroup.EndActivityId;
            messagePayload.TaskId = panelGroup.TaskId;
            messagePayload.ProcessId = panelGroup.ProcessId;

            return messagePayload;
        }
    }
}
