namespace ElraRa.Infrastructure.Enums
{
    /// <summary>Communication modules of a panel, stored as a bit mask.</summary>
    [Flags]
    public enum PanelCommunicationModuleTypes
    {
        Event = 1,
        Stun = 2,
        Cellular = 4,
        Ethernet = 8,
        RPDDCGSM = 16,
        Stun1Communicator = 32,
        Stun1Ethernet = 64
    }
}
