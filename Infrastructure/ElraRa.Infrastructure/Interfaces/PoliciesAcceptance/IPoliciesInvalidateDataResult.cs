/*
 * Collects one result object per invalidation request through its single Add method.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IPoliciesInvalidateDataResult
    {
        void Add(PolicyInvalidateDataResultDto result);
    }
}
