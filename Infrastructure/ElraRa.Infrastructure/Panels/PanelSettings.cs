/*
 * Turns a DataRow into PanelSettings through DataRowMapper.Map; IPanelsDataManager.GetSettings
 * returns this type.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Panels
{
    public class PanelSettings
    {
        public static PanelSettings GetPanelSettingsFromDataRow(DataRow row) => DataRowMapper.Map<PanelSettings>(row);
    }
}
