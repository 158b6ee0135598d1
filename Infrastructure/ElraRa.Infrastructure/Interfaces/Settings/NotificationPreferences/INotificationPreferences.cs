/*
 * Contract for a set of notification preferences; the list has no setter, so callers change its
 * contents rather than replace the list.
 */
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.Settings.NotificationPreferences
{
    public interface INotificationPreferences
    {
        IList<INotificationPreference> Preferences { get; }
    }
}
