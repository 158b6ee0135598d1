/*
 * Back-office security check enum declared with no named members.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum BackOfficeSecurityCheck
    {
    }
}
