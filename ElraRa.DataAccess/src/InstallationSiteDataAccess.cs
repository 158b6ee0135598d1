/*
 * Wraps the installation-site stored procedures: insert, list all, fetch one by id, update and
 * delete. Every call goes through the DatabaseConnector inherited from BaseDatabaseObject. The
 * read methods turn each returned row into an InstallationSite through
 * InstallationSite.GetInstallationSiteFromDataRow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Interfaces.DataAccess;

namespace ElraRa.DataAccess
{
    public class InstallationSiteDataAccess : BaseDatabaseObject
    {
        public int InsertNewInstallationSite(Guid customerId, string siteName, string houseNumber, string street, int cityCode, string cityLocality, string zipCode, string poBox, string customerName, string customerAlias, string phoneNumber1, string phoneNumber2, string cellularNumber1, string cellularNumber2)
        {
            // The procedure's scalar result is converted to int and returned. Convert.ToInt32
            // gives 0 for a null reference and throws InvalidCastException for DBNull.
            return Convert.ToInt32(DatabaseConnector.ExecuteScalar("uspInsertInstallationSite",
                customerId, siteName, houseNumber, street, cityCode, cityLocality, zipCode, poBox, customerName, customerAlias, phoneNumber1, phoneNumber2, cellularNumber1, cellularNumber2));
        }

        public IList<InstallationSite> GetInstallationSites()
        {
            var result = new List<InstallationSite>();

            // An empty result table gives an empty list, never null; rows keep the order the
            // procedure returns.
            DataTable sitesTable = DatabaseConnector.ExecuteDataTable("uspGetInstallationSites");

            foreach (DataRow site in sitesTable.Rows)
            {
                result.Add(InstallationSite.GetInstallationSiteFromDataRow(site));
            }

            return result;
        }

        public InstallationSite GetInstallationSiteById(int installationId)
        {
            DataTable installationsTable = DatabaseConnector.ExecuteDataTable("uspGetInstallationSiteById", installationId);

            // A missing site gives null rather than an exception, so callers must check for null.
            // When several rows come back, only the first is mapped.
            if (installationsTable.Rows.Count == 0)
            {
                return null;
            }

            return InstallationSite.GetInstallationSiteFromDataRow(installationsTable.Rows[0]);
        }

        public void UpdateInstallationSite(int siteId, string siteName, string houseNumber, string street, int cityCode, string cityLocality, string zipCode, string poBox, string customerName, string customerAlias, string phoneNumber1, string phoneNumber2, string cellularNumber1, string cellularNumber2)
        {
            // ExecuteScalar is used here, but its result is dropped and the method returns
            // nothing.
            DatabaseConnector.ExecuteScalar("uspUpdateInstallationSite", siteId, siteName, houseNumber, street, cityCode, cityLocality, zipCode, poBox, customerName, customerAlias, phoneNumber1, phoneNumber2, cellularNumber1, cellularNumber2);
        }

        public void DeleteSite(int id)
        {
            // Removes the site with this id through the named procedure; no result is read back.
            DatabaseConnector.ExecuteNonQuery("uspTEST_DeleteInstallationSite", id);
        }
    }
}
