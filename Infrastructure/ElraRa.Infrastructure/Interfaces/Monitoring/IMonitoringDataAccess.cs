/*
 * Loads monitoring rows for a user and a vendor; the active-service, service-package and
 * panel-type filters are optional and default to null.
 */
using ElraRa.Infrastructure.Entites.Monitoring;
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Monitoring
{
    public interface IMonitoringDataAccess
    {
        List<MonitoringResidentDTO> GetMonitoring(int userId, int vendorId, bool? enableActiveService = null, string servicePackagesFilter = null, List<PanelDeviceTypes> panelTypeFilter = null);
    }
}
