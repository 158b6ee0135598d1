using System.Collections.Concurrent;

namespace TcpListenerService
{
    /// <summary>
    /// Pending non-immediate commands per panel, handed to the panel with the ack of its next IC0 event.
    /// Filled from 009's pending commands once that part is in the build.
    /// </summary>
    public static class NonImmediateCommandCache
    {
        private static readonly ConcurrentDictionary<int, KeyValuePair<int, string>> PendingCommands = new ConcurrentDictionary<int, KeyValuePair<int, string>>();

        public static void Add(int panelId, int commandId, string commandText)
        {
            PendingCommands[panelId] = new KeyValuePair<int, string>(commandId, commandText);
        }

        public static bool TryGetPendingCommand(int panelId, out int commandId, out string commandText)
        {
            var found = PendingCommands.TryGetValue(panelId, out var command);
            commandId = command.Key;
            commandText = command.Value;
            return found;
        }

        public static void SetNonImmediateCommandToSent(int commandId)
        {
            foreach (var pending in PendingCommands.Where(o => o.Value.Key == commandId))
            {
                PendingCommands.TryRemove(pending);
            }
        }
    }
}
