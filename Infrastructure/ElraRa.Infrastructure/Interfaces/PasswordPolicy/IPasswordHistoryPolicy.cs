/*
 * Whether password history is active, and how many generations it covers.
 */
namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordHistoryPolicy
    {
        bool IsHistoryActive { get; set; }
        int NumOfGenerations { get; set; }
    }
}
