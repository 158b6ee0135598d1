/*
 * An item of a panel information record, tagged with its record type.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public interface IPanelInformationRecordItem
    {
        PanelInformationRecordRecordTypeEnum ItemType { get; }
    }
}
