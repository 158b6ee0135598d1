/*
 * A per-user store of acceptance records, changed by adding a record or replacing the existing
 * one.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IUserPoliciesAcceptanceHistoryRecords
    {
        void AddOrUpdate(IUserPolicyAcceptanceHistoryRecord record);
    }
}
