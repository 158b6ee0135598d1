/*
 * Validates a caregiver's association change with an account and panel. isAdd separates adding
 * from other changes, and newCareGiverType is the type requested.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IAdlAssociateUserToAccountValidator
    {
        void Validate(bool isAdd, string accountIdentifier, int panelId, ICareGiverAdlUser careGiverUser, CareGiverType newCareGiverType);
    }
}
