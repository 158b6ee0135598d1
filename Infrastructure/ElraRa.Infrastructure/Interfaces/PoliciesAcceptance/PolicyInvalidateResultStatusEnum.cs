/*
 * The outcome of one invalidation; Success has value 0 and so is the default.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public enum PolicyInvalidateResultStatusEnum
    {
        Success,
        Fault
    }
}
