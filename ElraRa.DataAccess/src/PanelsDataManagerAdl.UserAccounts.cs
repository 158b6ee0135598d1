/*
 * Records and reads panel installation progress, lists a user's installation accounts, and reports
 * panel device details, with each call opening its own database context. Install state is keyed by
 * the account of the panel row whose id is given. It is stored as the enum's name with a UTC
 * timestamp and read back through a string-to-enum conversion. The account listing runs a stored
 * procedure with a table-valued parameter of caregiver type names and groups the returned rows
 * into per-account lists. The device lookups find the panel by its account number.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Constants;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.TimeZone;
using ElraRa.Infrastructure.Interfaces.Users;
using System.Net.Sockets;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using ElraRa.Infrastructure;
using PostSharp.Aspects;
using ElraRa.Infrastructure.Converters;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        public void UpdatePanelInstallState(int panelId, AdlExpressInstallStatusEnum status)
        {
            using (var entities = new HC_DBEntities())
            {
                var panel = entities.CpTbl.FirstOrDefault(o => o.CpId == panelId);
                // An unknown panel id is silently ignored, so no state row is written.
                if (panel == null)
                    return;

                // The state row is looked up by account, not panel id, so panels sharing an
                // Account value read and write the same row.
                var accountId = panel.Account;

                var installState = entities.PanelInstallState.FirstOrDefault(o => o.Account == accountId);
                if (installState == null)
                {
                    // On the first update for an account, a row is created with only Account set;
                    // Status and TimeStamp are filled in below for both new and existing rows.
                    installState = new PanelInstallState
                    {
                        Account = accountId
                    };
                }

                // The status is stored as the enum member's name, and GetPanelInstallState turns
                // that text back into the enum with ConvertStringToInstallStatus.
                installState.Status = status.ToString();
                installState.TimeStamp = DateTime.UtcNow;

                entities.PanelInstallState.AddOrUpdate(installState);
                entities.SaveChanges();
            }
        }

        public AdlExpressInstallStatusEnum GetPanelInstallState(int panelId)
        {
            using (var entities = new HC_DBEntities())
            {
                var panel = entities.CpTbl.FirstOrDefault(o => o.CpId == panelId);
                if (panel != null)
                {
                    var accountId = panel.Account;
                    var installState = entities.PanelInstallState.FirstOrDefault(o => o.Account == accountId);
                    if (installState != null)
                    {
                        return installState.Status.ConvertStringToInstallStatus();
                    }

                }
            }

            // This is reached when the panel id is unknown or its account has no state row, and it
            // yields the enum's zero value.
            return default(AdlExpressInstallStatusEnum);
        }

        public IDictionary<string, IList<IInstallationAccountWithStatus>> GetUserAccounts(int userId, IEnumerable<CareGiverType> careGiverTypes)
        {
            var result = new Dictionary<string, IList<IInstallationAccountWithStatus>>();

            // This projection is deferred and is enumerated once by the loop that fills the table.
            var stringTypes = careGiverTypes.Select((cgt) => cgt.ToString());

            // The table holds one row per requested caregiver type; an empty sequence sends an
            // empty table to the procedure.
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn("CareGiverType", typeof(string)));

            foreach (string s in stringTypes)
            {
                dt.Rows.Add(s);
            }

            using (var entities = new HC_DBEntities())
            {
                using (var conn = new SqlConnection(entities.Database.GetConnectionString()))
                {
                    SqlCommand cmd = new SqlCommand("dbo.GetAccountStatus", conn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@IdUser", userId);
                    SqlParameter parameter = cmd.Parameters.AddWithValue("@CareGiverTypes", dt);
                    // Setting Structured makes the DataTable go over the wire as a table-valued
                    // parameter.
                    parameter.SqlDbType = SqlDbType.Structured;

                    conn.Open();

                    SqlDataReader reader = cmd.ExecuteReader();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var item = IocManager.Instance.Resolve<IInstallationAccountWithStatus>();
                            // Rows are grouped by column 11, while item.AccountNumber comes from
                            // column 1, so all rows with the same column-11 value share one list.
                            var accountNumber = reader.GetString(11);
                            if (!result.ContainsKey(accountNumber))
                            {
                                result[accountNumber] = new List<IInstallationAccountWithStatus>();
                            }

                            item.PanelId = reader.GetInt32(0);
                            item.AccountNumber = reader.GetString(1);
                            // Both name parts are trimmed and joined with a space; for example,
                            // first " Ann " and a null last name give "Ann " with a trailing
                            // space.
                            item.Name = (reader.IsDBNull(2) ? string.Empty : reader.GetString(2)).Trim() + " " + (reader.IsDBNull(3) ? string.Empty : reader.GetString(3)).Trim();
                            item.Address = reader.IsDBNull(4) ? string.Empty : reader.GetString(4);
                            item.HomePhone = reader.IsDBNull(5) ? string.Empty : reader.GetString(5);
                            item.InstallationNotes = reader.IsDBNull(6) ? string.Empty : reader.GetString(6);
                            item.HasPets = !reader.IsDBNull(7) && reader.GetBoolean(7);
                            item.SimNumber = reader.IsDBNull(8) ? String.Empty : reader.GetString(8);
                            // A null column 9 makes GetString throw, and a name that is not an
                            // InstallStatus member makes Enum.Parse throw; either one aborts the
                            // whole call.
                            item.InstallationStatus = (InstallStatus)System.Enum.Parse(typeof(InstallStatus), reader.GetString(9));
                            item.PanelSerialNumber = reader.IsDBNull(12) ? String.Empty : reader.GetString(12);
                            item.ServiceProviderSerialNumber = reader.IsDBNull(13) ? String.Empty : reader.GetString(13);
                            // A null DTMF code becomes 0.
                            item.DTMFCode = reader.IsDBNull(14) ? 0 : reader.GetInt32(14);
                            item.ServiceProviderAccountNumber = reader.IsDBNull(15) ? String.Empty : reader.GetString(15);
                            int? olsonTimeZoneId = reader.IsDBNull(16) ? (int?)null : reader.GetInt32(16);
                            // TimeZone is only assigned when column 16 has a value, which is
                            // translated to an Olson id; otherwise it keeps whatever the resolved
                            // instance holds.
                            if (olsonTimeZoneId.HasValue)
                            {
                                item.TimeZone = this._timeZoneServiceDataAccess.GetOlsonIdByTimeZoneId(olsonTimeZoneId.Value);
                            }
                            // Each nullable flag here treats a null as false.
                            item.IsReadOnly = !reader.IsDBNull(17) && reader.GetBoolean(17);
                            item.SupportActiveService = !reader.IsDBNull(18) && reader.GetBoolean(18);
                            item.EnableActiveService = !reader.IsDBNull(19) && reader.GetBoolean(19);
                            item.AllowEmergencyPhoneModifications = !reader.IsDBNull(20) && reader.GetBoolean(20);
                            item.ServicePackageCode = reader.IsDBNull(21) ? String.Empty : reader.GetString(21);

                            result[accountNumber].Add(item);
                        }
                    }

                    conn.Close();
                }
            }

            // If the procedure returns no rows, an empty dictionary is returned.
            return result;
        }

        public ICorePanelInformation GetPanelHardwareServicePackageId(string accountNumber)
        {
            using (var entities = new HC_DBEntities())
            {
                var panel = entities.CpTbl.FirstOrDefault(o => o.Account == accountNumber);

                // The result is resolved and given the account before the panel check, so a
                // missing panel still returns an object with only Account set.
                var panelInformation = IocManager.Instance.Resolve<ICorePanelInformation>();
                panelInformation.Account = accountNumber;
                if (panel == null)
                    return panelInformation;
                // The numeric columns are cast straight to the enums with no range check, so a
                // number with no matching member yields an unnamed enum value.
                panelInformation.DeviceType = (PanelDeviceTypes)panel.DeviceType;
                panelInformation.PanelServicePackage = (PanelServicePackages)panel.ControlPanelServicePackageId;

                return panelInformation;
            }
        }

        public bool CheckDeviceTypeMatchControlPanelServicePackageId(string accountNumber, int controlPanelServicePackageId)
        {
            using (var entities = new HC_DBEntities())
            {
                // When no panel matches, FirstOrDefault gives the default of the DeviceType
                // column's type, and that value is still passed on.
                var deviceType = entities.CpTbl.Where(o => o.Account == accountNumber).Select(o => o.DeviceType).FirstOrDefault();

                // The overload receives the same open context, so it runs before the context is
                // disposed.
                return CheckDeviceTypeMatchControlPanelServicePackageId(deviceType, controlPanelServicePackageId, entities);
            }
        }

    }
}
