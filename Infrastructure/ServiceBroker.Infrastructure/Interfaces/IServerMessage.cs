namespace ServiceBroker.Infrastructure.Interfaces
{
    /// <summary>
    /// What a publisher proxy publishes; its payload is handed to the consumers.
    /// </summary>
    public interface IServerMessage
    {
        IServerMessagePayload Payload { get; }
    }
}
