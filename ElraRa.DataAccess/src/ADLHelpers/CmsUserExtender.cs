/*
 * Copies user data in both directions between a database user row, wrapped with extra values in
 * ExtendedCmsUser, and the resident, administrator and caregiver ADL user interfaces. Each public
 * overload builds on shared layers. The base layer maps the fields every user kind has, and the
 * non-resident layer adds password data for administrators and caregivers. Resident reads also
 * pull emergency call defaults from the service package of the resident's account. Reading
 * resolves settings objects and data managers from IocManager, and text fields are normalised the
 * same way in both directions: null or empty becomes null, anything else is trimmed.
 */
using ElraRa.DataAccess.ADLDbModel;
using LORRITOR.Zeus.Core.Model.Enums;
using ElraRa.Infrastructure.Extenders;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.ServicePackages;
using System;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace ElraRa.DataAccess.ADLHelpers
{
    /// <summary>
    /// Carries a user row together with values held outside it: a caregiver type as text, panel
    /// package data, a package code and the account-level permission to change the emergency phone.
    /// </summary>
    public class ExtendedCmsUser
    {
        public CmsUserTbl CmsUser { get; set; }
        /// <summary>
        /// Held as text; GetCareGiverType turns it into the enum on read, and the enum name is
        /// written back on save.
        /// </summary>
        public string CareGiverType { get; set; }
        public PanelServicePackages? PanelServicePackage { get; set; }
        public string ServicePackageCode { get; set; }
        /// <summary>
        /// Null is read as false when SetBaseAdlUserProps fills AllowModifications.
        /// </summary>
        public bool? AllowEmergencyPhoneModifications { get; set; }
    }

    public static partial class CmsUserExtender
    {
        public static void SetAdlUserProperties(this IResidentAdlUser adlUser, ExtendedCmsUser cmsUser)
        {
            // The base mapping has to run first, because it sets UserId and assigns Settings, and
            // SetVendorSettingProps reads both.
            SetBaseAdlUserProps(adlUser, cmsUser);

            adlUser.PanelServicePackage = cmsUser.PanelServicePackage;
            adlUser.ServicePackageCode = cmsUser.ServicePackageCode;

            SetVendorSettingProps(adlUser, cmsUser);
        }

        public static void SetAdlUserProperties(this IAdministratorAdlUser adlUser, ExtendedCmsUser cmsUser)
        {
            SetAdlUserProps(adlUser, cmsUser);
        }

        public static void SetAdlUserProperties(this ICareGiverAdlUser adlUser, ExtendedCmsUser cmsUser)
        {
            SetAdlUserProps(adlUser, cmsUser);
            adlUser.CareGiverType = GetCareGiverType(cmsUser.CareGiverType);
            // A null desktop mobile mode in the row is read as false.
            adlUser.MobileViewOnDesktop = cmsUser.CmsUser.MobileModeOnDesktop.GetValueOrDefault(false);
            
        }

        #region Private Methods

        /// <summary>
        /// Maps stored text to a caregiver type with Nurse as the default. Null, empty text, or
        /// text matching neither Nurse nor Other all give Nurse, so only a match for Other yields
        /// Other.
        /// </summary>
        public static CareGiverType GetCareGiverType(string str)
        {
            if (string.IsNullOrEmpty(str))
                return CareGiverType.Nurse;

            if (AdlUserExtensions.IsCareGiverType(str, CareGiverType.Nurse))
                return CareGiverType.Nurse;

            if (AdlUserExtensions.IsCareGiverType(str, CareGiverType.Other))
                return CareGiverType.Other;

            return CareGiverType.Nurse;
        }

        private static void SetAdlUserProps(INonResidentAdlUser adlUser, ExtendedCmsUser cmsUser)
        {
            SetBaseAdlUserProps(adlUser, cmsUser);

            // An empty stored password becomes null; otherwise surrounding whitespace is dropped,
            // so " abc " reads as "abc".
            adlUser.Password = string.IsNullOrEmpty(cmsUser.CmsUser.Password) ? null : cmsUser.CmsUser.Password.Trim();

            adlUser.PasswordExpiredState = cmsUser.CmsUser.PasswordExpiredState.GetValueFromDbValue();
        }

        private static void SetBaseAdlUserProps(IBaseAdlUser adlUser, ExtendedCmsUser cmsUser)
        {
            // With either argument null nothing is set and the method simply returns.
            if (adlUser == null || cmsUser == null) return;

            adlUser.UserId = cmsUser.CmsUser.CmsUserId;

            // Every text field below follows this pattern: null or "" gives null, " Ann " gives
            // "Ann", and whitespace-only text such as "  " gives an empty string rather than null.
            adlUser.UserName = string.IsNullOrEmpty(cmsUser.CmsUser.CmsUserName) ? null : cmsUser.CmsUser.CmsUserName.Trim();

            adlUser.VendorId = cmsUser.CmsUser.VendorId;

            adlUser.FirstName = string.IsNullOrEmpty(cmsUser.CmsUser.FirstName) ? null : cmsUser.CmsUser.FirstName.Trim();

            adlUser.LastName = string.IsNullOrEmpty(cmsUser.CmsUser.LastName) ? null : cmsUser.CmsUser.LastName.Trim();

            adlUser.IdentificationNumber = string.IsNullOrEmpty(cmsUser.CmsUser.GeneralId) ? null : cmsUser.CmsUser.GeneralId.Trim();

            adlUser.BirthDate = cmsUser.CmsUser.BirthDate;

            // The row keeps gender as a nullable bool; Convert.ToInt32 turns false into 0 and true
            // into 1, and that number is cast to GenderType.
            adlUser.Gender = cmsUser.CmsUser.Gender == null ? (GenderType?)null : (GenderType?)Convert.ToInt32(cmsUser.CmsUser.Gender.Value);

            adlUser.Email = string.IsNullOrEmpty(cmsUser.CmsUser.Email) ? null : cmsUser.CmsUser.Email.Trim();

            adlUser.Address = string.IsNullOrEmpty(cmsUser.CmsUser.HomeAddress) ? null : cmsUser.CmsUser.HomeAddress.Trim();

            adlUser.HomePhoneNumber = string.IsNullOrEmpty(cmsUser.CmsUser.PhoneAtHome) ? null : cmsUser.CmsUser.PhoneAtHome.Trim();

            adlUser.CellPhoneNumber = string.IsNullOrEmpty(cmsUser.CmsUser.MobileNum) ? null : cmsUser.CmsUser.MobileNum.Trim();

            // A missing language reads as 0.
            adlUser.LanguageId = cmsUser.CmsUser.LanguageID == null ? 0 : cmsUser.CmsUser.LanguageID.GetValueOrDefault();

            adlUser.IsReadOnly = cmsUser.CmsUser.IsReadOnly;

            // The settings object and its emergency call parts are resolved from IocManager and
            // then filled from the row, replacing whatever Settings the user held before.
            adlUser.Settings = IocManager.Instance.Resolve<IUserServicePackageSettings>();

            adlUser.Settings.UserEmergencyCallSettings = IocManager.Instance.Resolve<IActiveEmergencyCallUserSettings>();

            adlUser.Settings.UserEmergencyCallSettings.EnableCall = cmsUser.CmsUser.EnableCall;

            // Blank or whitespace-only text means RelatedDetails. Anything else goes to
            // Enum.Parse, which matches member names case-sensitively, also accepts a numeric
            // string, and throws ArgumentException for text that names no member.
            adlUser.Settings.UserEmergencyCallSettings.PhoneNumberType =
              string.IsNullOrWhiteSpace(cmsUser.CmsUser.PhoneNumberType)
                  ? Infrastructure.Enums.User.EmergencyPhoneNumberTypes.RelatedDetails
                  : (Infrastructure.Enums.User.EmergencyPhoneNumberTypes)System.Enum.Parse(typeof(Infrastructure.Enums.User.EmergencyPhoneNumberTypes), cmsUser.CmsUser.PhoneNumberType);

            adlUser.Settings.UserEmergencyCallSettings.CustomPhoneNumber = cmsUser.CmsUser.EmergencyPhoneNumber;

            adlUser.Settings.AccountEmergencyCallSettings = IocManager.Instance.Resolve<IActiveEmergencyCallAccountSettings>();
            adlUser.Settings.AccountEmergencyCallSettings.AllowModifications = cmsUser.AllowEmergencyPhoneModifications.GetValueOrDefault();
        }

        /// <summary>
        /// Fills the vendor emergency call settings from the default settings of the service
        /// package on the resident's account. The panel data manager finds the account number for
        /// adlUser.UserId, and the service package data access returns that account's package. A
        /// vendor settings object is resolved only when none exists; an existing one is overwritten
        /// field by field.
        /// </summary>
        private static void SetVendorSettingProps(IResidentAdlUser adlUser, ExtendedCmsUser cmsUser)
        {
            var vendorBracelet = IocManager.Instance.Resolve<IServicePackageDataAccess>();
            var repPanelsDataManager = IocManager.Instance.Resolve<IPanelsDataManagerAdl>();

            var accountNumber = repPanelsDataManager.GetAccountNumberByResident(adlUser.UserId);

            var packageForAccount = vendorBracelet.GetPackageForAccount(accountNumber);

            if (adlUser.Settings.VendorEmergencyCallSettings == null)
            {
                adlUser.Settings.VendorEmergencyCallSettings = IocManager.Instance.Resolve<IActiveEmergencyCallVendorSettings>();
            }

            adlUser.Settings.VendorEmergencyCallSettings.EnableCall = packageForAccount.DefaultSettings.DefaultEmergencyCallSettings.EnableCall;

            adlUser.Settings.VendorEmergencyCallSettings.PhoneNumber = packageForAccount.DefaultSettings.DefaultEmergencyCallSettings.EmergencyPhoneNumber;

            adlUser.Settings.VendorEmergencyCallSettings.AllowChangesNotByAdmin = packageForAccount.DefaultSettings.DefaultEmergencyCallSettings.AllowEmergencyPhoneModifications;
        }
        #endregion Private Methods


        /// <summary>
        /// A resident is written back through the base layer only, so the package code, panel
        /// package and vendor emergency settings are not copied into the row.
        /// </summary>
        public static void SetCmsUserProperties(this ExtendedCmsUser cmsUser, IResidentAdlUser adlUser, bool isNewUser)
        {
            SetBaseCmsUserProps(cmsUser, adlUser, isNewUser);
        }

        public static void SetCmsUserProperties(this ExtendedCmsUser cmsUser, IAdministratorAdlUser adlUser, bool isNewUser)
        {
            SetCmsUserProps(cmsUser, adlUser, isNewUser);
        }

        public static void SetCmsUserProperties(this ExtendedCmsUser cmsUser, ICareGiverAdlUser adlUser, bool isNewUser)
        {
            SetCmsUserProps(cmsUser, adlUser, isNewUser);
            cmsUser.CareGiverType = adlUser.CareGiverType.ToString();
            cmsUser.CmsUser.MobileModeOnDesktop = adlUser.MobileViewOnDesktop;
        }


        #region Private Methods

        private static void SetCmsUserProps(ExtendedCmsUser cmsUser, INonResidentAdlUser adlUser, bool isNewUser)
        {
            SetBaseCmsUserProps(cmsUser, adlUser, isNewUser);

            cmsUser.CmsUser.CmsUserName = adlUser.UserName;
            cmsUser.CmsUser.Password = adlUser.Password;
            // Stored as an int; on read the value is turned back through GetValueFromDbValue.
            cmsUser.CmsUser.PasswordExpiredState = adlUser.PasswordExpiredState.GetHashCode();
        }

        /// <summary>
        /// Mirror of SetBaseAdlUserProps with the same text normalisation; null arguments make it a
        /// no-op.
        /// </summary>
        private static void SetBaseCmsUserProps(ExtendedCmsUser cmsUser, IBaseAdlUser adlUser, bool isNewUser)
        {
            if (adlUser == null || cmsUser == null) return;

            // For a new user the row's CmsUserId is left untouched; on updates the ADL user's id
            // is copied into it.
            if (!isNewUser)
            {
                cmsUser.CmsUser.CmsUserId = adlUser.UserId;
            }

            cmsUser.CmsUser.CmsUserName = adlUser.UserName;
            cmsUser.CmsUser.VendorId = adlUser.VendorId;
            // SecurityLevelId holds the numeric value of Role.
            cmsUser.CmsUser.SecurityLevelId = (int)adlUser.Role;
            var tempFirstName = adlUser.FirstName;
            cmsUser.CmsUser.FirstName = string.IsNullOrEmpty(tempFirstName) ? null : tempFirstName.Trim();
            var tempLastName = adlUser.LastName;
            cmsUser.CmsUser.LastName = string.IsNullOrEmpty(tempLastName) ? null : tempLastName.Trim();
            var tempIdentificationNumber = adlUser.IdentificationNumber;
            cmsUser.CmsUser.GeneralId = string.IsNullOrEmpty(tempIdentificationNumber) ? null : tempIdentificationNumber.Trim();
            cmsUser.CmsUser.BirthDate = adlUser.BirthDate;
            // Reverse of the read mapping: GenderType 0 becomes false and any other value becomes
            // true, so 1 goes to true and reads back as 1.
            cmsUser.CmsUser.Gender = adlUser.Gender == null ? (bool?)null : Convert.ToBoolean((int)adlUser.Gender.Value);
            var tempEmail = adlUser.Email;
            cmsUser.CmsUser.Email = string.IsNullOrEmpty(tempEmail) ? null : tempEmail.Trim();
            cmsUser.CmsUser.HomeAddress = string.IsNullOrEmpty(adlUser.Address) ? null : adlUser.Address.Trim();
            cmsUser.CmsUser.PhoneAtHome = string.IsNullOrEmpty(adlUser.HomePhoneNumber) ? null : adlUser.HomePhoneNumber.Trim();
            cmsUser.CmsUser.MobileNum = string.IsNullOrEmpty(adlUser.CellPhoneNumber) ? null : adlUser.CellPhoneNumber.Trim();
            cmsUser.CmsUser.LanguageID = adlUser.LanguageId;
            cmsUser.CmsUser.IsReadOnly = adlUser.IsReadOnly;
            // Emergency call fields are written only when the settings chain exists; otherwise the
            // row keeps its current values. PhoneNumberType is stored by enum name, which
            // Enum.Parse reads back on load.
            if (adlUser.Settings != null && adlUser.Settings.UserEmergencyCallSettings != null)
            {
                cmsUser.CmsUser.EnableCall = adlUser.Settings.UserEmergencyCallSettings.EnableCall;
                cmsUser.CmsUser.EmergencyPhoneNumber = adlUser.Settings.UserEmergencyCallSettings.CustomPhoneNumber;
                cmsUser.CmsUser.PhoneNumberType = adlUser.Settings.UserEmergencyCallSettings.PhoneNumberType.ToString();
            }
        }

        #endregion Private Methods
    }
}
