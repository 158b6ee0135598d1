/*
 * An external system event that also carries an ArmyType string.
 */
namespace ElraRa.Infrastructure.Interfaces.KafkaEvents;

public interface IExternalSystemEventArm : IExternalSystemEvent
{
    string ArmyType { get; set; }
}
