/*
 * Holds one account user's identity, contact, role, time-zone and alert data as plain settable
 * properties, with attributes tagging selected ones. The constructor fills UserAlerts from the IoC
 * container so each new instance starts with an alert service.
 */
using LORRITOR.Framework.Common.Infrastructure.Aspects;
using LORRITOR.TimeZone;
using PostSharp.Aspects;
using LORRITOR.Framework.Common.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.ServicePackages;
using UserConstants = ElraRa.Infrastructure.Entites.User.UserConstants;

namespace BL.Maintenance.ADLAccounts
{
    [MexModule(MexModuleEnum.MexCoreApi)]
    [Instrument]
    public class AccountUser : IAccountUser
    {
        /// <summary>
        /// Constructing an instance depends on the global IoC container already resolving
        /// IAccountUserAlert; callers can still replace the resolved object through the UserAlerts
        /// setter.
        /// </summary>
        public AccountUser()
        {
            UserAlerts = IocManager.Instance.Resolve<IAccountUserAlert>();
        }

        [AuditLogPropery, SynchronizedParameterName(UserConstants.UserId, UserConstants.UserIdCensored)]
        public int Id { get; set; }

        public AdlUserRolesEnum UserType { get; set; }
        public CareGiverType CareGiverType { get; set; }
        public AlertPreferencesSettings AlertPreferences { get; set; }
        /// <summary>
        /// TimeZoneId and TimeZoneOffset are set independently, and nothing here keeps them
        /// consistent.
        /// </summary>
        public int TimeZoneId { get; set; }
        public int TimeZoneOffset { get; set; }
        [Sensitive]
        public string Password { get; set; }

        [AuditLogPropery]
        public string UserName { get; set; }
        public string ResidentCode { get; set; }
        [AuditLogPropery]
        public string FirstName { get; set; }
        [AuditLogPropery]
        public string LastName { get; set; }
        [AuditLogPropery]
        public string IdentificationNumber { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// BirthDate is stored as text, and no format is enforced by this class.
        /// </summary>
        public string BirthDate { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public MobilePhoneNumberDto HomePhone { get; set; }
        public MobilePhoneNumberDto CellPhone { get; set; }
        public int LanguageId { get; set; }
        public int UserObjectNumber { get; set; }
        public int PanelObjectNumberConnected { get; set; }
        public IAccountUserAlert UserAlerts { get; set; }

        /// <summary>
        /// Unlike UserAlerts, this is not set by the constructor, so it stays null until assigned.
        /// </summary>
        public IDefaultEmergencyCallSettings DefaultEmergencyCallSettings { get; set; }
    }
}
