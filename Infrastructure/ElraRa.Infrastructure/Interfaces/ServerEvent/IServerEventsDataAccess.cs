/*
 * Saves a server event together with its serialized text.
 */
namespace ElraRa.Infrastructure.Interfaces.ServerEvent;

public interface IServerEventsDataAccess
{
    void SaveServerEvents(IServerEvent serverEvent, string serializedEvent);
}
