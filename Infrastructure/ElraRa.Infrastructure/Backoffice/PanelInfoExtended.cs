/*
 * Builds a PanelInfoExtended from a DataRow through DataRowMapper.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Backoffice
{
    public class PanelInfoExtended
    {
        public static PanelInfoExtended GetElraRaPanelInfoDetailedFromDataRow(DataRow row) => DataRowMapper.Map<PanelInfoExtended>(row);
    }
}
