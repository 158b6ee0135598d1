/*
 * Identifies one user's acceptance of one policy kind, to be invalidated.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IPolicyInvalidateData
    {
        int UserId { get; set; }
        PoliciesAcceptanceTypesEnum PolicyType { get; set; }
    }
}
