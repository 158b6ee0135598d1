/*
 * Users who hold a password, together with the password's expiry state.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface INonResidentAdlUser : IBaseAdlUser
    {
        string Password { get; set; }
        UserPasswordExpiredStateEnum PasswordExpiredState { get; set; }
    }
}
