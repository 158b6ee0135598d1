using LORRITOR.EventUploader.Formatters.Common.Model.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace LORRITOR.EventUploader.Formatters.Common.Utilities
{
    public static class ExtentionMethods
    {
        /// <summary>
        /// The event type named by the message; a name that is no EventTypes member gives Unknown.
        /// </summary>
        public static EventTypes GetEventType(this IEupSubscriberManagerInternalServerMessagePayload message) =>
            Enum.TryParse<EventTypes>(message.EventType, out var eventType) && Enum.IsDefined(eventType) ? eventType : EventTypes.Unknown;
    }
}
