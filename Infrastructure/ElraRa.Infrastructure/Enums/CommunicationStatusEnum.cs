/*
 * Communication statuses valued 0 (Online) to 5 (AtLeastOneCommunication).
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum CommunicationStatusEnum
    {
        Online,
        Offline,
        NotCommunicated,
        NotCommunication,
        OfflineAlert,
        AtLeastOneCommunication
    }
}
