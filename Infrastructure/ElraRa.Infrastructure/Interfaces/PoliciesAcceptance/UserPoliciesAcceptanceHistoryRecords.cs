namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    /// <summary>A user's latest acceptance record per policy kind (EULA, cookies); a record replaces the one of its kind.</summary>
    public class UserPoliciesAcceptanceHistoryRecords : Dictionary<Type, IUserPolicyAcceptanceHistoryRecord>, IUserPoliciesAcceptanceHistoryRecords
    {
        public void AddOrUpdate(IUserPolicyAcceptanceHistoryRecord record)
        {
            this[record.GetType()] = record;
        }
    }
}
