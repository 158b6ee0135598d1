/*
 * Plain implementation of IPanelPoSABaseDataAdl, the record type that GetLastOpenPoSA returns and
 * UpsertPoSA takes through the interface.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelPoSABaseDataAdl : IPanelPoSABaseDataAdl
    {
        /// <summary>
        /// Nullable, so a record can exist before it has an id.
        /// </summary>
        public long? Id { get; set; }
        public int CpId { get; set; }
        public int DeviceId { get; set; }
        public string DeviceLabel { get; set; }
        public DateTime? Started { get; set; }
        public DateTime? Ended { get; set; }
        public PoSAStatusType Status { get; set; }
        public int Sequence { get; set; }
        public double Duration { get; set; }
        public ActivityType ActivityType { get; set; }
    }
}
