/*
 * Message types a header can carry; the SMS and panel command payloads both use Queueable.
 */
namespace ServiceBroker.Infrastructure.Enums
{
    public enum ServerMessageTypes
    {
        PanelEvent,
        Queueable,
        TimerJob,
        MaintenanceJobQueueMessage,
        PushConfigGroup,
        PushConfigState,
        PushConfigFileGeneration,
        HeartBeat
    }
}
