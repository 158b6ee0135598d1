/*
 * Client-specific extra data on a policy acceptance. It names its client type, turns itself into
 * key-value parameters for storage, and tests a stored parameter set for a match.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IPolicyAcceptanceDataAdditionalData
    {
        PolicyAcceptanceClientTypeEnum AcceptanceClientType { get; }
        PolicyAcceptanceDataAdditionalDataParameterDtoCollection ToPolicyAcceptanceDtoCollection();
        bool CheckIsParametersMatch(PolicyAcceptanceDataAdditionalDataParameterDtoCollection parameters);
    }
}
