/*
 * A cookie-policy acceptance record that holds only the acceptance date.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public class UserCookiesHistoryRecord : IUserCookiesHistoryRecord
    {
        public DateTime? AcceptanceDate { get; set; }
    }
}
