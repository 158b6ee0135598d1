/*
 * Reads open PoSA records for a CpId by sequence numbers, upserts computed ones, and builds
 * activity index reports for a patient over an optional time window.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelsPoSADataManagerAdl
    {
        List<IPanelPoSABaseDataAdl> GetLastOpenPoSA(int CpId, int[] sequences);
        void UpsertPoSA(List<IPanelPoSABaseDataAdl> calculatedPoSAs);
        IActivityIndexContainer GetActivityIndexReport(int patientId, DateTime? startTime, DateTime? endTime, ActvtTypes? deviceId);
        IDeviceIndexContainer GetDeviceActivityIndexReport(int patientId, DateTime? startTime, DateTime? endTime);
    }
}
