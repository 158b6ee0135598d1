/*
 * Serializes log records to JSON and publishes them as one batch to an Event Hub whose name comes
 * from the environment namespace, read once when the type initializes. Each call creates its own
 * producer client and disposes it in the finally block. When the batch is rejected for exceeding
 * the message size, the events already built are resent one at a time on the same client; other
 * failures are just logged.
 */
using Azure.Messaging.EventHubs.Producer;
using Azure.Messaging.EventHubs;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.DataAccess;
using ElraRa.Infrastructure.Logging.Entites;

namespace BL.Communications.EventHub
{
    public class EventHubProducerHandler : IEventHubProducerHandler
    {
        private static string eventHubConnectionString = ConfigurationReaderHandler.Instance
            .GetValue<string>(EnvironmentVariableTypesEnum.EVENT_HUB_CONNECTION_STRING_VAR_NAME);

            private static string envNamespace = ConfigurationReaderHandler.Instance
            .GetValue<string>(EnvironmentVariableTypesEnum.ENV_NAMESPACE);

        /// <summary>
        /// Static initializers run in textual order, so envNamespace is already set here; namespace
        /// "dev" gives "dev_tracelog_eventhub".
        /// </summary>
        private static string eventHubName = $"{envNamespace}_tracelog_eventhub";
        private readonly Logger _logger = new Logger(typeof(EventHubProducerHandler), ElraRaLogicalUnit.Infrastructure);
        public EventHubProducerHandler()
        {
        }

        [UnhandleException]
        public async Task SendDataToEventHubAsync(List<LogData> logs)
        {
            EventHubProducerClient producerClient = new EventHubProducerClient(eventHubConnectionString, eventHubName);
            // Declared outside the try so the catch can reuse the converted events for the retry.
            var events = new List<EventData>();

            try
            {
                foreach (var log in logs)
                    events.Add(new EventData(log.ToJsonString()));
                await SendEventsToEventHub(producerClient, events);
            }
            catch (EventHubsException exe)
            {
                _logger.Error(exe,$"EventHubsException - Exception while sending logs to event hub. count of logs: {logs.Count}, Exception reason: {exe.Reason} ,Exception details: {exe.Message}");
                // Only a size overflow triggers the retry, since single events can fit where the
                // whole list did not.
                if(exe.Reason == EventHubsException.FailureReason.MessageSizeExceeded)
                    await SendAgainOneByOne(producerClient, events);
            }
            catch (Exception e)
            {
                _logger.Error(e,$"error while sending logs to eventhub,logs count: {logs.Count}.");
            }
            finally
            {
                // Runs after any retry in the catch has finished, so the retry still has an open
                // client.
                await producerClient.DisposeAsync();
            }
        }


        [UnhandleException]
        private async Task SendEventsToEventHub(EventHubProducerClient producerClient, List<EventData> events)
        {
            await producerClient.SendAsync(events);
        }        

        [UnhandleException]
        private async Task SendAgainOneByOne(EventHubProducerClient producerClient, List<EventData> events)
        {
            // Sends are awaited in sequence, keeping the original order; a failure ends the loop
            // before the info log.
            foreach (var data in events)
                await SendEventsToEventHub(producerClient, new List<EventData>{data});

            _logger.Info($"After a failed attempt to send logs to EventHub, all logs were successfully sent one by one. logs count: {events.Count}");
        }
        
    }
}
