/*
 * Communication method enum declared with no named members.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum CommunicationMethodEnum
    {
    }
}
