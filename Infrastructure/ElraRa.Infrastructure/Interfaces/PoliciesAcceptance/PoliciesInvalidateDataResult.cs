namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    /// <summary>One result per policy entry asked to be invalidated.</summary>
    public class PoliciesInvalidateDataResult : List<PolicyInvalidateDataResultDto>, IPoliciesInvalidateDataResult
    {
    }
}
