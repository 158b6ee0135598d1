/*
 * Alert categories valued 0 to 2 by declaration order.
 */
namespace ElraRa.Infrastructure.Enums.Adl;

public enum AlertTypes
{
    EventRelatedMessages,
    DeviceProblem,
    ClosingEvent,
}
