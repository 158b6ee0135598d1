/*
 * An acceptance of a EULA: the accepted version, the kind of policy acceptance, and any additional
 * data.
 */
using ElraRa.Infrastructure.Interfaces.PoliciesAcceptance;

namespace ElraRa.Infrastructure.Interfaces.Eula
{
    public interface IEulaAcceptanceData
    {
        IPolicyAcceptanceDataAdditionalData AdditionalData { get; set; }
        string Version { get; set; }
        PoliciesAcceptanceTypesEnum PoliciesAcceptanceType { get; set; }
    }
}
