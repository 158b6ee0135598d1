/*
 * Caregiver contract adding a caregiver type and a desktop mobile-view flag.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface ICareGiverAdlUser : INonResidentAdlUser
    {
        CareGiverType CareGiverType { get; set; }
        bool MobileViewOnDesktop { get; set; }
    }
}
