/*
 * Day-story queries for one patient: devices, PoSA data, out-of-home records and raw activities.
 * Each takes an optional panel id. The time-based queries take a required start and an optional
 * end.
 */
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Interfaces.Reports;

public interface IReportDayStoryAdl
{
    List<IDayStoryDeviceData> GetDevices(int PatientId, int? panelId = null);
    List<IPanelPoSABaseDataAdl> GetPoSA(int PatientId, DateTime StartTime, DateTime? EndTime = null, int? panelId = null);
    List<IOutOfHomeRecord> GetOutOfHome(int PatientId, DateTime StartTime, DateTime? EndTime = null, int? panelId = null);
    List<IRawActivityRecord> GetRawActivities(int PatientId, DateTime StartTime, DateTime? EndTime = null, int? panelId = null);
}
