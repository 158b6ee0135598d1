/*
 * Pairs one invalidation request with its outcome. The request is fixed at construction. The
 * status is set later and starts as Success, because Success is the enum's first member.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public class PolicyInvalidateDataResultDto
    {
        public PolicyInvalidateDataResultDto(IPolicyInvalidateData policyInvalidateData)
        {
            PolicyInvalidateData = policyInvalidateData;
        }

        public IPolicyInvalidateData PolicyInvalidateData { get; }
        public PolicyInvalidateResultStatusEnum ResultStatus { get; set; }
    }
}
