/*
 * Plain settable user view. Gender is non-nullable here, unlike BaseAdlUser's GenderType?, so an
 * unset Gender reads as Male, the zero member, where the base user would hold null.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public class UserResponse : IUserResponse
    {
        public int VendorId { get; set; }
        public GenderType Gender { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public int UserId { get; set; }
        public string IdentificationNumber { get; set; }
        public string UserType { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
