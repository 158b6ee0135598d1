/*
 * Panel channel enum with one member, IQCloudServer, valued 0.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum PanelCommunicationChannel
    {
        IQCloudServer
    }
}
