/*
 * Reads non-immediate commands grouped under string keys as DTO arrays, and marks one command as
 * sent by its id.
 */
using ElraRa.Infrastructure.Entites.ConfigFileGeneration;

namespace ElraRa.Infrastructure.Interfaces.Panel;

public interface INonimmediateCommandsDataAccess
{
    KeyValuePair<string, NonImmediateCommandDto[]>[] GetCommandList();

    void UpdateNonImmediateSent(int id);
}
