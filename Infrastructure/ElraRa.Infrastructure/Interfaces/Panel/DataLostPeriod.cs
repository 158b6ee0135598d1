/*
 * A data-lost period for a panel: an optional row id, a row type, and a start and optional end,
 * each in both local and UTC form.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DataLostPeriod : IDataLostPeriod
    {
        public int? Id { get; set; }
        public int PanelId { get; set; }
        public DateTime Started { get; set; }
        public DateTime? Ended { get; set; }
        public DataLostPeriodTypes RowType { get; set; }
        public DateTime StartedUtc { get; set; }
        public DateTime? EndedUtc { get; set; }
    }
}
