/*
 * Turns a DataRow into PanelSuspendList through DataRowMapper.Map; GetPanelSuspendStatus returns
 * this type.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Panels
{
    public class PanelSuspendList
    {
        public static PanelSuspendList GetPanelSuspendListFromDataRow(DataRow row) => DataRowMapper.Map<PanelSuspendList>(row);
    }
}
