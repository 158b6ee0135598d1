/*
 * One out-of-home interval for a device under a CpId: local and UTC start times, optional ends and
 * duration, a status and an optional long id.
 */
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IOutOfHomeRecord
    {
        long? Id { get; set; }
        int CpId { get; set; }
        int DeviceId { get; set; }
        string DeviceLabel { get; set; }
        DateTime Started { get; set; }
        DateTime? Ended { get; set; }
        DateTime StartedUtc { get; set; }
        DateTime? EndedUtc { get; set; }
        float? Duration { get; set; }
        OutOfHomeStatusTypes StatusId { get; set; }
    }
}
