/*
 * An external system event that also carries a PanicType string.
 */
namespace ElraRa.Infrastructure.Interfaces.KafkaEvents;

public interface IExternalSystemEventPanic : IExternalSystemEvent
{
    string PanicType { get; set; }
}
