namespace ElraRa.Infrastructure.Enums
{
    /// <summary>
    /// The command protocol a panel speaks, which picks the factory that builds its commands.
    /// </summary>
    public enum ProtocolType
    {
        ICP2,
        TordaNixIP,
        SYSANO,
        Sysano3500,
        SDESV3
    }
}
