namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    /// <summary>
    /// An event handed to the event uploader's subscribers: the panel account, the event type name and the event's JSON data.
    /// </summary>
    public interface IEupSubscriberManagerInternalServerMessagePayload : IServerMessagePayload
    {
        int AccountId { get; }

        string EventType { get; }

        string Data { get; }
    }
}
