/*
 * Gathers what is known about one panel from one information file: panel id, account, file id and
 * name, an optional batch id and the device type. It also holds the record items, configuration,
 * production data, version and typed attributes, and three string maps for mobile operators,
 * dialing plans and dialing destinations.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public interface IPanelInformationRecords
    {
        int PanelId { get; set; }
        string Account { get; set; }
        long FileId { get; set; }
        string FileName { get; set; }
        Guid? BatchId { get; set; }
        PanelDeviceTypes PanelDeviceType { get; set; }
        IPanelInformationRecordItems Items { get; set; }
        IPanelInformationRecordPanelConfiguration PanelConfiguration { get; set; }
        IPanelInformationRecordPanelProductionInformation PanelProductionInformation { get; set; }
        IPanelInformationRecordPanelVersion PanelVersion { get; set; }
        IPanelInformationRecordAttributeCollection PanelAttributes { get; set; }
        IDictionary<string, string> MobileOperators { get; set; }
        IDictionary<string, string> DialingPlans { get; set; }
        IDictionary<string, string> DialingDestinations { get; set; }
    }
}
