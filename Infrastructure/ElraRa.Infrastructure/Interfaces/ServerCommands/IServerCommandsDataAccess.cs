/*
 * Logs a server command message with its message id, and reads a command's result by panel account
 * and command code.
 */
namespace ElraRa.Infrastructure.Interfaces.ServerCommands;

public interface IServerCommandsDataAccess
{
    void LogCommand(string commandMessage, string messageId);
    string GetCommandResult(int panelAccountId, Guid commandCode);
}
