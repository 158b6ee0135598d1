/*
 * A user's settings for a panel: role, service package, installed detectors, analytics and express
 * support, and alert preferences and communication methods.
 */
using ElraRa.Infrastructure.Interfaces.Users;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Entites.User
{
    public class UserSettings
    {
        public int UserId { get; set; }
        public AdlUserRolesEnum Role { get; set; }
        public PanelServicePackages PanelServicePackage { get; set; }
        public bool IsSmokeDetectorInstalled { get; set; }
        public bool IsWaterLeakageInstalled { get; set; }
        public bool IsAnalyticsSupported { get; set; }
        public bool IsExpressSupported { get; set; }
        public bool IsGasAlarmInstalled { get; set; }
        /// <summary>
        /// Both sub-objects start as null until they are set.
        /// </summary>
        public AlertPreferencesSettings AlertPreferences { get; set; }
        public CommunicationMethodsSettings CommunicationMethods { get; set; }
    }
}
