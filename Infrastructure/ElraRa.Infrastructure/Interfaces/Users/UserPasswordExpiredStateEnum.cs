/*
 * Password states numbered from 0 for None to 4 for TemporalPassword; the default is None.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public enum UserPasswordExpiredStateEnum
    {
        None,
        NotExpired,
        Expired,
        Locked,
        TemporalPassword
    }
}
