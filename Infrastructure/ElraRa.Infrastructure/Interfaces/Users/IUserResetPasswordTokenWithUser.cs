/*
 * A password reset token carrying the user it belongs to.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IUserResetPasswordTokenWithUser : IUserResetPasswordToken
    {
        IBaseAdlUser User { get; set; }
    }
}
