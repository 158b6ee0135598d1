/*
 * Builds an instance from one DataRow through DataRowMapper.Map; the class declares no other
 * members.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.ServicePackages
{
    public class PanelServicePackage
    {
        public static PanelServicePackage GetPanelServicePackageFromDataRow(DataRow row) => DataRowMapper.Map<PanelServicePackage>(row);
    }
}
