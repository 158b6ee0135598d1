/*
 * Profile, contact, language, read-only flag and service package settings shared by the resident,
 * administrator and caregiver user classes.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    /// <summary>The fields every user role shares; each role fixes its own Role.</summary>
    public abstract class BaseAdlUser : IBaseAdlUser
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int VendorId { get; set; }
        public abstract AdlUserRolesEnum Role { get; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IdentificationNumber { get; set; }
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// BirthDate and Gender are nullable, so an unknown value stays null rather than
        /// DateTime.MinValue or Male, the GenderType zero member.
        /// </summary>
        public GenderType? Gender { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string HomePhoneNumber { get; set; }
        public string CellPhoneNumber { get; set; }
        public int LanguageId { get; set; }
        public bool IsReadOnly { get; set; }
        public IUserServicePackageSettings Settings { get; set; }
    }
}
