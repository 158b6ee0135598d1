/*
 * A EULA acceptance record. UserPoliciesAcceptanceHistoryRecords keys records by runtime type, so
 * it keeps one record of this type.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public class UserEulaHistoryRecord : IUserEulaHistoryRecord
    {
        public DateTime? AcceptanceDate { get; set; }
        public string Link { get; set; }
        public string Version { get; set; }
    }
}
