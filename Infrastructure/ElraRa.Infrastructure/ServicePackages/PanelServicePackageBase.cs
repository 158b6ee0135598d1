/*
 * Builds an instance from one DataRow through DataRowMapper.Map; the class declares no other
 * members.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.ServicePackages
{
    public class PanelServicePackageBase
    {
        public static PanelServicePackageBase GetPanelServicePackageBaseFromDataRow(DataRow row) => DataRowMapper.Map<PanelServicePackageBase>(row);
    }
}
