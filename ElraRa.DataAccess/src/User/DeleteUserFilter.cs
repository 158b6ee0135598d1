/*
 * Holds the criteria for deleting a user: an optional email, user id, identification number, user
 * name and account, plus a non-nullable vendor id.
 */
namespace ElraRa.DataAccess.User
{
    using ElraRa.Infrastructure.Interfaces.Users;
    public class DeleteUserFilter : IDeleteUserFilter
    {
        public string Email { get; set; }

        public int? UserId { get; set; }

        public string IdentificationNumber { get; set; }

        public string UserName { get; set; }

        public string Account { get; set; }

        public int Vendor { get; set; }
    }
}
