/*
 * Caregiver kinds numbered from 0 for None through 10 for Technician; a default value is None.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public enum CareGiverType
    {
        None,
        Noraml,
        Nurse,
        Other,
        Primary,
        Secondary,
        Auto,
        CareGiver,
        Master,
        MasterCareGiver,
        Technician
    }
}
