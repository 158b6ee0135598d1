/*
 * Typed panel attributes stored as a dictionary, with a separate map for additional attributes.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public class PanelInformationRecordAttributeCollection : Dictionary<PanelInformationRecordAttributeTypeEnum, string>, IPanelInformationRecordAttributeCollection
    {
        /// <summary>
        /// The map is created with each instance and is get-only, so it is never null and is never
        /// replaced.
        /// </summary>
        public PanelInformationRecordPanelConfigurationAttributeCollection AdditionalAttributeCollection { get; } = new PanelInformationRecordPanelConfigurationAttributeCollection();
    }
}
