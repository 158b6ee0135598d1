/*
 * Contract for an alert message from a panel: its raw id, panel id, account, panel UTC time,
 * specific event and original message text.
 */
namespace ElraRa.Infrastructure.Interfaces.AdlEventModel
{
    public interface IAlertMsg
    {
        Guid AlertRawId { get; set; }
        int PanelId { get; set; }
        IEHCP_SPECIFIC_EVENT SpecificEvent { get; set; }
        string panelAccount { get; set; }
        DateTime PanelUtcTime { get; set; }
        string OriginalMessage { get; set; }
    }
}
