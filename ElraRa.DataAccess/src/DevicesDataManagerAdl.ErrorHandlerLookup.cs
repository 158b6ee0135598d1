/*
 * Returns the panel id of the first installation row carrying a given error handler id, with 0
 * when nothing matches. The file also holds a small holder that pairs an installation row with a
 * mobile application device row.
 */
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        public int GetPanelIdByErrorHandlerId(int errorHandlerId)
        {
            using (var res = new HC_DBEntities())
            {
                // The null-conditional yields null both when no row matches and when that row's
                // iCpId is null, and both cases return 0.
                var panelId = res.InstallationTbl.FirstOrDefault(o => o.iErrorHndlerId == errorHandlerId)?.iCpId;
                return panelId ?? 0;
            }
        }
    }

    internal class DbDeviceWithMobileParing
    {
        public InstallationTbl Device { get; set; }

        public MobileApplicationDevices Pairing { get; set; }
    }
}
