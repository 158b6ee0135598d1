/*
 * A flat data holder that combines user, caregiver, contact, account, device and service fields in
 * one object, with no logic of its own.
 */
namespace ElraRa.DataAccess.User
{
    using System;
    using ElraRa.Infrastructure.Enums;
    using ElraRa.Infrastructure.Interfaces.Users;

    public class UnionUsers
    {
        public int VendorId { get; set; }

        public int CmsUserId { get; set; }

        public string CmsUserName { get; set; }

        public string GeneralId { get; set; }

        public string UserType { get; set; }

        public CareGiverType CareGiver { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public GenderType Gender { get; set; }

        /// <summary>
        /// Null when no birth date is known.
        /// </summary>
        public DateTime? BirthDate { get; set; }

        public string Email { get; set; }

        public string HomeAddress { get; set; }

        public string PhoneAtHome { get; set; }

        public string MobileNum { get; set; }

        public int? LanguageID { get; set; }

        public bool SupportEpa { get; set; }

        /// <summary>
        /// Property names are kept exactly as written, including their lower-case initials.
        /// </summary>
        public string accountNumber { get; set; }

        public string iDtmfCode { get; set; }

        public string SerialNumberCustomer { get; set; }

        public string SerialNumber { get; set; }

        public string SimNum { get; set; }

        public bool SupportDeviceSync { get; set; }

        /// <summary>
        /// Nullable, so it has three states: yes, no and unset.
        /// </summary>
        public bool? HasPets { get; set; }

        public string Notes { get; set; }

        public string ServiceProviderAccountNumber { get; set; }

        public string Name { get; set; }

        public int? ServicePackageId { get; set; }

        /// <summary>
        /// Holds a numeric time zone id, not a time zone object.
        /// </summary>
        public int? TimeZone { get; set; }

        /// <summary>
        /// Null when no panel device type is set.
        /// </summary>
        public PanelDeviceTypes? PanelDeviceType { get; set; }
    }
}
