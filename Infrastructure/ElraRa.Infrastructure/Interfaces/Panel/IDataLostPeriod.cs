/*
 * A period in which a panel's data was lost, with local and UTC start times, optional ends, a row
 * type and an optional id.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDataLostPeriod
    {
        int? Id { get; set; }
        int PanelId { get; set; }
        DateTime Started { get; set; }
        /// <summary>
        /// Ended and EndedUtc are nullable, so a period can be stored without an end.
        /// </summary>
        DateTime? Ended { get; set; }
        DataLostPeriodTypes RowType { get; set; }
        DateTime StartedUtc { get; set; }
        DateTime? EndedUtc { get; set; }
    }
}
