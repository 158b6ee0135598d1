namespace ServiceBroker.Infrastructure.Enums
{
    public enum ServerMessageTypes
    {
        PanelEvent
    }
}
