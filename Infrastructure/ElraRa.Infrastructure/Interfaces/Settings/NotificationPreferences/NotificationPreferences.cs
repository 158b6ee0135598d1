/*
 * Default preference set; the list is created empty with the object and cannot be reassigned, so
 * Preferences is never null and callers add items to it.
 */
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.Settings.NotificationPreferences
{
    public class NotificationPreferences : INotificationPreferences
    {
        public IList<INotificationPreference> Preferences { get; } = new List<INotificationPreference>();
    }
}
