/*
 * A dictionary of panel attributes keyed by attribute type, with a second, string-keyed collection
 * for additional attributes.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public interface IPanelInformationRecordAttributeCollection : IDictionary<PanelInformationRecordAttributeTypeEnum, string>
    {
        PanelInformationRecordPanelConfigurationAttributeCollection AdditionalAttributeCollection { get; }
    }
}
