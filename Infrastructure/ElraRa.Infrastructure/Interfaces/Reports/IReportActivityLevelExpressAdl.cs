/*
 * Returns a patient's activity for the last hour, using the given time-zone information.
 */
using ElraRa.Infrastructure.Entites.TimeZone;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Interfaces.Reports;

public interface IReportActivityLevelExpressAdl
{
    List<IPanelPoSABaseDataAdl> GetLastHourActivity(int PatientId, TimeInfo tz);
}
