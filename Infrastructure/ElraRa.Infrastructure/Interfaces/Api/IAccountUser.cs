/*
 * Contract for a user added to an account. It holds the user's role, alert preferences, time zone
 * id and offset, sign-in name and password, resident code, personal details, contact phones,
 * language, default emergency call settings, and the object numbers of the user and of the
 * connected panel.
 */
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.ServicePackages;

namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAccountUser
    {
        int Id { get; set; }
        AdlUserRolesEnum UserType { get; set; }
        AlertPreferencesSettings AlertPreferences { get; set; }
        /// <summary>
        /// Both a time zone id and a separate integer offset are kept.
        /// </summary>
        int TimeZoneId { get; set; }
        int TimeZoneOffset { get; set; }
        string Password { get; set; }
        string UserName { get; set; }
        string ResidentCode { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string IdentificationNumber { get; set; }
        string Gender { get; set; }
        /// <summary>
        /// BirthDate is a string, not a DateTime, so its format is set by whoever fills it.
        /// </summary>
        string BirthDate { get; set; }
        string Email { get; set; }
        string Address { get; set; }
        MobilePhoneNumberDto HomePhone { get; set; }
        MobilePhoneNumberDto CellPhone { get; set; }
        int LanguageId { get; set; }
        IDefaultEmergencyCallSettings DefaultEmergencyCallSettings { get; set; }
        int UserObjectNumber { get; set; }
        int PanelObjectNumberConnected { get; set; }
    }
}
