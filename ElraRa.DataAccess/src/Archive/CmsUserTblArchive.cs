/*
 * Holds one user record as plain read-write auto-properties, with no methods, constructors or
 * checks, so every value is kept exactly as the caller assigns it. Members wrapped in Nullable<T>
 * can stay null. The int, bool and long members read as 0 or false when never set.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class CmsUserTblArchive
    {
        public int CmsUserId { get; set; }

        public int VendorId { get; set; }

        public string CmsUserName { get; set; }

        public string Photo { get; set; }

        public string Password { get; set; }

        public Nullable<int> SecurityLevelId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public Nullable<DateTime> BirthDate { get; set; }

        /// <summary>
        /// Gender is a Nullable&lt;bool&gt;, so it holds exactly three states: null, true or false.
        /// </summary>
        public Nullable<bool> Gender { get; set; }

        public Nullable<int> CountryId { get; set; }

        public string Provience { get; set; }

        public string ZipCode { get; set; }

        public string Email { get; set; }

        public string HomeAddress { get; set; }

        public string PhoneAtHome { get; set; }

        public string MobileNum { get; set; }

        public Nullable<bool> bDisable { get; set; }

        public Nullable<bool> bEnDbgRprts { get; set; }

        public string GeneralId { get; set; }

        public Nullable<int> LanguageID { get; set; }

        public Nullable<DateTime> CreationDate { get; set; }

        public Nullable<DateTime> RemovalDate { get; set; }

        public Nullable<DateTime> LastUpdateDate { get; set; }

        public string ResidentCode { get; set; }

        public Nullable<bool> MobileModeOnDesktop { get; set; }

        /// <summary>
        /// IsReadOnly and EnableCall are plain bools, unlike bDisable and bEnDbgRprts, so an object
        /// that never assigns them reads false rather than null.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public bool EnableCall { get; set; }

        public string EmergencyPhoneNumber { get; set; }

        public string PhoneNumberType { get; set; }

        public long RowId { get; set; }

        public Nullable<int> PasswordExpiredState { get; set; }
    }
}
