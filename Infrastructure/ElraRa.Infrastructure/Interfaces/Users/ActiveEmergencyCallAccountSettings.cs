/*
 * Account-level emergency call setting holding whether modifications are allowed.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public class ActiveEmergencyCallAccountSettings : IActiveEmergencyCallAccountSettings
    {
        public bool AllowModifications { get; set; }
    }
}
