using System.Collections.Concurrent;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace LORRITOR.EventUploader.Common.Interfaces
{
    /// <summary>
    /// An event uploader plug-in that turns an event into the subscriber's message; null means the event is not sent.
    /// </summary>
    public interface IFormatter<T>
    {
        int SubscriberId { get; set; }

        T Serialize(IEupSubscriberManagerInternalServerMessagePayload message, ConcurrentDictionary<string, object> state);
    }
}
