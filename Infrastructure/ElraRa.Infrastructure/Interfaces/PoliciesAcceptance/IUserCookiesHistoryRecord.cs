/*
 * Marks a cookie-policy acceptance record; it adds nothing beyond the acceptance date.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IUserCookiesHistoryRecord : IUserPolicyAcceptanceHistoryRecord
    {
    }
}
