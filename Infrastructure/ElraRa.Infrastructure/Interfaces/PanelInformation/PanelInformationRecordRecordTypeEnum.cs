namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    /// <summary>
    /// Its single member has value 0, the default for this type.
    /// </summary>
    public enum PanelInformationRecordRecordTypeEnum
    {
        PanelConfiguration
    }
}
