/*
 * Communication channel enum with one member, TcpService, valued 0.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum CommunicationChannelType
    {
        TcpService
    }
}
