/*
 * Time zone operation type enum declared with no named members.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum TimeZoneOperationType
    {
    }
}
