/*
 * Plain implementation of IOutOfHomeRecord. Id, both ends and Duration are nullable, so an
 * interval can be stored without an end or duration.
 */
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelOutOfHomeRecord : IOutOfHomeRecord
    {
        public long? Id { get; set; }
        public int CpId { get; set; }
        public int DeviceId { get; set; }
        public string DeviceLabel { get; set; }
        public DateTime Started { get; set; }
        public DateTime? Ended { get; set; }
        public DateTime StartedUtc { get; set; }
        public DateTime? EndedUtc { get; set; }
        /// <summary>
        /// A float here, while PanelPoSABaseDataAdl keeps its Duration as a double.
        /// </summary>
        public float? Duration { get; set; }
        public OutOfHomeStatusTypes StatusId { get; set; }
    }
}
