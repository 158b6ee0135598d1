/*
 * User account row scoped to a vendor, holding login, profile, contact, locale, access and
 * lifecycle fields. It also holds eight collections of related rows: account links, CpUsrTbl
 * links, EULA history, mobile applications, notification preferences, notifications, password
 * history and temp tokens. Most columns are nullable; only CmsUserId, VendorId, IsReadOnly,
 * EnableCall and PasswordExpiredState always hold a value.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class CmsUserTbl
    {
        /// <summary>
        /// All eight collections start as empty HashSets, so a new instance can have related rows
        /// added without null checks; adding the same instance twice stores it once.
        /// </summary>
        public CmsUserTbl()
        {
            AccountUsers = new HashSet<AccountUsers>();
            CpUsrTbl = new HashSet<CpUsrTbl>();
            EulaHistory = new HashSet<EulaHistory>();
            MobileApplications = new HashSet<MobileApplications>();
            UserNotificationPreferences = new HashSet<UserNotificationPreferences>();
            UserNotifications = new HashSet<UserNotifications>();
            UserPasswordHistory = new HashSet<UserPasswordHistory>();
            UsersTempTokens = new HashSet<UsersTempTokens>();
        }

        public int CmsUserId { get; set; }
        public int VendorId { get; set; }
        public string? CmsUserName { get; set; }
        public string? Photo { get; set; }
        public string? Password { get; set; }
        public int? SecurityLevelId { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// A nullable bool has three states, null, true and false; this class does not say which
        /// gender each value means.
        /// </summary>
        public bool? Gender { get; set; }
        public int? CountryId { get; set; }
        public string? Provience { get; set; }
        public string? ZipCode { get; set; }
        public string? Email { get; set; }
        public string? HomeAddress { get; set; }
        public string? PhoneAtHome { get; set; }
        public string? MobileNum { get; set; }
        /// <summary>
        /// These flags are bool?, unlike the int? b-prefixed values in ActvtUsrPrsnceTbl, so they
        /// accept only true, false or null.
        /// </summary>
        public bool? bDisable { get; set; }
        public bool? bEnDbgRprts { get; set; }
        public string? GeneralId { get; set; }
        public int? LanguageID { get; set; }
        /// <summary>
        /// All three lifecycle dates are optional; this class gives a null RemovalDate no meaning
        /// of its own.
        /// </summary>
        public DateTime? CreationDate { get; set; }
        public DateTime? RemovalDate { get; set; }
        public DateTime? LastUpdateDate { get; set; }
        public string? ResidentCode { get; set; }
        public bool? MobileModeOnDesktop { get; set; }
        public bool IsReadOnly { get; set; }
        public bool EnableCall { get; set; }
        public string? EmergencyPhoneNumber { get; set; }
        public string? PhoneNumberType { get; set; }
        /// <summary>
        /// An int rather than a bool, so it can hold more than two states; it defaults to 0.
        /// </summary>
        public int PasswordExpiredState { get; set; }

        public virtual ICollection<AccountUsers> AccountUsers { get; set; }
        public virtual ICollection<CpUsrTbl> CpUsrTbl { get; set; }
        public virtual ICollection<EulaHistory> EulaHistory { get; set; }
        public virtual ICollection<MobileApplications> MobileApplications { get; set; }
        public virtual ICollection<UserNotificationPreferences> UserNotificationPreferences { get; set; }
        public virtual ICollection<UserNotifications> UserNotifications { get; set; }
        public virtual ICollection<UserPasswordHistory> UserPasswordHistory { get; set; }
        public virtual ICollection<UsersTempTokens> UsersTempTokens { get; set; }
    }
}
