/*
 * Contract for the fields every user type shares: identity, vendor, name, demographics, contact
 * numbers, language, a read-only flag and emergency call settings.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IBaseAdlUser
    {
        int UserId { get; set; }
        string UserName { get; set; }
        int VendorId { get; set; }
        /// <summary>
        /// Role has no setter; each class returns a fixed value, such as Resident (3) for residents
        /// and Administrator (1) for administrators.
        /// </summary>
        AdlUserRolesEnum Role { get; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string IdentificationNumber { get; set; }
        DateTime? BirthDate { get; set; }
        GenderType? Gender { get; set; }
        string Email { get; set; }
        string Address { get; set; }
        string HomePhoneNumber { get; set; }
        string CellPhoneNumber { get; set; }
        int LanguageId { get; set; }
        bool IsReadOnly { get; set; }
        IUserServicePackageSettings Settings { get; set; }
    }
}
