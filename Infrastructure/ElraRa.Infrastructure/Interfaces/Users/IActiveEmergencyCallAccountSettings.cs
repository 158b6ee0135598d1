/*
 * Account-level emergency call contract with one flag that permits modifications.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IActiveEmergencyCallAccountSettings
    {
        bool AllowModifications { get; set; }
    }
}
