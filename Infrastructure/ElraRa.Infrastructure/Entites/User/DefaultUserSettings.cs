/*
 * Default settings tied to a role: an optional caregiver type, plus alert preferences and
 * communication methods.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Entites.User
{
    public class DefaultUserSettings
    {
        public AdlUserRolesEnum Role { get; set; }
        public CareGiverType? CareGiverType { get; set; }
        public AlertPreferencesSettings AlertPreferences { get; set; }
        public CommunicationMethodsSettings CommunicationMethods { get; set; }
    }
}
