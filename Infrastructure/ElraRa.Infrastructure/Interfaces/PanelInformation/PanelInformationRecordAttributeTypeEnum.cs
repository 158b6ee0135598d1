/*
 * The key type of the typed panel attribute dictionary.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public enum PanelInformationRecordAttributeTypeEnum
    {
    }
}
