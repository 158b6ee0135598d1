/*
 * Keeps a per-panel snapshot of pending non-immediate commands. TryGetPendingCommand reloads the
 * whole snapshot from the data access when it is more than a minute old, then looks up the panel.
 * SetNonImmediateCommandToSent marks a command sent in the database and drops it from the
 * snapshot. Load fills a new dictionary and then swaps the reference, so a lookup made during a
 * reload reads the previous snapshot whole.
 */
using System.Collections.Concurrent;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace TcpListenerService
{
    /// <summary>
    /// The oldest pending non-immediate command per panel account, loaded from the database (at most once a minute),
    /// handed to the panel with the ack of its next IC0 event and then marked sent.
    /// </summary>
    public static class NonImmediateCommandCache
    {
        private static readonly TimeSpan ReloadInterval = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Keyed by the panel id parsed from the account key; each value pairs the command id (Key)
        /// with the command text (Value).
        /// </summary>
        private static ConcurrentDictionary<int, KeyValuePair<int, string>> _pendingCommands = new ConcurrentDictionary<int, KeyValuePair<int, string>>();

        private static DateTime _loadedUtc = DateTime.MinValue;

        public static bool TryGetPendingCommand(int panelId, out int commandId, out string commandText)
        {
            // _loadedUtc starts at DateTime.MinValue, so the first call always loads. The test is
            // strictly greater, so a snapshot 65 seconds old reloads and one exactly 60 seconds
            // old does not.
            if (DateTime.UtcNow - _loadedUtc > ReloadInterval)
            {
                Load();
            }
            // On a miss, command is the default pair, so commandId comes out 0 and commandText
            // null.
            var found = _pendingCommands.TryGetValue(panelId, out var command);
            commandId = command.Key;
            commandText = command.Value;
            return found;
        }

        public static void SetNonImmediateCommandToSent(int commandId)
        {
            IocManager.Instance.Resolve<INonimmediateCommandsDataAccess>().UpdateNonImmediateSent(commandId);
            // Every entry holding this command id is removed. The pair overload of TryRemove
            // removes an entry only while both its key and its value still match.
            foreach (var pending in _pendingCommands.Where(o => o.Value.Key == commandId))
            {
                _pendingCommands.TryRemove(pending);
            }
        }

        private static void Load()
        {
            var pendingCommands = new ConcurrentDictionary<int, KeyValuePair<int, string>>();
            foreach (var account in IocManager.Instance.Resolve<INonimmediateCommandsDataAccess>().GetCommandList())
            {
                // Only the first command of each account is kept. Accounts with no commands, or
                // whose key is not an integer, are skipped.
                var command = account.Value.FirstOrDefault();
                if (command != null && int.TryParse(account.Key, out var panelId))
                {
                    pendingCommands[panelId] = new KeyValuePair<int, string>(command.Id, command.CommandText);
                }
            }
            _pendingCommands = pendingCommands;
            // Set even when nothing was found, so an empty list is not fetched again until the
            // interval passes. If GetCommandList throws, the time is not updated and the next call
            // retries.
            _loadedUtc = DateTime.UtcNow;
        }
    }
}
