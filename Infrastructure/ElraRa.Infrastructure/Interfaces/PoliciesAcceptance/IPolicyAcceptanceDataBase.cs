/*
 * One acceptance of a policy by a user. It holds which policy kind was accepted, the version, and
 * optional client-specific extra data.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IPolicyAcceptanceDataBase
    {
        IBaseAdlUser User { get; set; }
        IPolicyAcceptanceDataAdditionalData AdditionalData { get; set; }
        string Version { get; set; }
        PoliciesAcceptanceTypesEnum PoliciesAcceptanceType { get; set; }
    }
}
