/*
 * A EULA acceptance record that also carries the EULA's link and version.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IUserEulaHistoryRecord : IUserPolicyAcceptanceHistoryRecord
    {
        string Link { get; set; }
        string Version { get; set; }
    }
}
