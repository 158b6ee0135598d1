/*
 * Flat user view for responses: vendor, names, email, id, identification number, a read-only flag,
 * the user type as a string, and a non-nullable gender.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IUserResponse
    {
        int VendorId { get; set; }
        GenderType Gender { get; set; }
        string UserName { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string Email { get; set; }
        int UserId { get; set; }
        string IdentificationNumber { get; set; }
        string UserType { get; set; }
        bool IsReadOnly { get; set; }
    }
}
