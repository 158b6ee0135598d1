/*
 * One PoSA record for a device under a CpId: optional id, optional start and end times, status,
 * sequence, duration and activity type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelPoSABaseDataAdl
    {
        long? Id { get; set; }
        int CpId { get; set; }
        int DeviceId { get; set; }
        string DeviceLabel { get; set; }
        DateTime? Started { get; set; }
        DateTime? Ended { get; set; }
        PoSAStatusType Status { get; set; }
        /// <summary>
        /// GetLastOpenPoSA selects these records by an array of sequence numbers.
        /// </summary>
        int Sequence { get; set; }
        double Duration { get; set; }
        ActivityType ActivityType { get; set; }
    }
}
