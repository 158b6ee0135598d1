/*
 * Install status enum declared with no named members.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum InstallStatus
    {
    }
}
