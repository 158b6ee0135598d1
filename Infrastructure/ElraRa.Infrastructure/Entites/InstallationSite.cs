/*
 * An installation site built from a DataRow by matching column names.
 */
using System.Data;

namespace ElraRa.Infrastructure.Entites
{
    public class InstallationSite
    {
        public static InstallationSite GetInstallationSiteFromDataRow(DataRow row) => DataRowMapper.Map<InstallationSite>(row);
    }
}
