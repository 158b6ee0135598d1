/*
 * Part of the panel data manager that reads a user's panel installation details and counts panels
 * on one provider's service packages. ObsoleteGetUserInstallation goes from the user's link row to
 * the panel row. It copies normalized panel fields into a PanelInternalApi, then adds the
 * communication modules and time zone from other helpers of the class. ConvertVersionStringToInt
 * turns a dotted version string into a comparable integer. GetNumberOfNonDeletedPanels builds one
 * composed query that the database counts.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.TimeZone;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Users;
using System.Transactions;
using ElraRa.DataAccess.NH;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Obsolete.InternalApi;
using ElraRa.Infrastructure.Reports;
using ElraRa.DataAccess.NH.StoredProcedures;
using LORRITOR.Bumblebee.Common;
using LinqKit;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using Microsoft.EntityFrameworkCore;
using LORRITOR.Bumblebee.Events;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    { 
        /// <summary>
        /// Holds a panel row, a CMS user row, a panel-user row and account data together as one
        /// result.
        /// </summary>
        private class UserDbAccountStatus
        {
            public CpTbl CpTbl { get; set; }
            public CmsUserTbl CmsUserTbl { get; set; }
            public CpUsrTbl CpUsrTbl { get; set; }
            public Accounts AccountData { get; set; }
        }

        /// <summary>
        /// Returns an empty PanelInternalApi, not null, when either the user link row or its panel
        /// row is missing, so callers must check fields such as Account.
        /// </summary>
        public PanelInternalApi ObsoleteGetUserInstallation(int userId)
        {
            using (var ctx = new HC_DBEntities())
            {
                // Matches the user link row by iUsrId, and its iCpId then selects the panel.
                var patient = ctx.CpUsrTbl.FirstOrDefault(o => o.iUsrId == userId);
                var panelInternalApi = new PanelInternalApi();

                if (patient == null)
                {
                    return panelInternalApi;
                }

                var panel = ctx.CpTbl.FirstOrDefault(o => o.CpId == patient.iCpId);

                if (panel == null)
                {
                    return panelInternalApi;
                }

                panelInternalApi.Account = panel.Account;
                panelInternalApi.CpId = panel.CpId;
                // Text fields become "" when null or whitespace and are trimmed otherwise, so the
                // result never carries null for these strings.
                panelInternalApi.Name = string.IsNullOrWhiteSpace(panel.Name) ? "" : panel.Name.Trim();
                panelInternalApi.SimNum = string.IsNullOrWhiteSpace(panel.SimNum) ? "" : panel.SimNum.Trim();
                // "D4" pads the code to four digits, so a stored 42 becomes "0042".
                panelInternalApi.DTMFCode = panel.iDtmfCode == null ? "" : panel.iDtmfCode.Value.ToString("D4");
                panelInternalApi.SerialNum = string.IsNullOrWhiteSpace(panel.SerialNumber)
                    ? ""
                    : panel.SerialNumber.Trim();
                panelInternalApi.SerialNumCustomer = string.IsNullOrWhiteSpace(panel.SerialNumberCustomer)
                    ? ""
                    : panel.SerialNumberCustomer.Trim();
                panelInternalApi.InstallNotes = string.IsNullOrWhiteSpace(patient.InstallationNotes)
                    ? ""
                    : patient.InstallationNotes.Trim();
                panelInternalApi.HasPets = panel.HasPets ?? false;
                panelInternalApi.SupportActiveService = panel.SupportDeviceSync;
                panelInternalApi.EnableActiveService = panel.SupportEpa ?? false;
                panelInternalApi.FirstStepCountTime = patient.FirstStepCountTime;
                panelInternalApi.AllowEmergencyCallModifications = panel.AllowEmergencyPhoneModifications;
                panelInternalApi.SupportActiveService = panel.SupportDeviceSync;
                panelInternalApi.LandlineNumber = string.IsNullOrWhiteSpace(panel.LandlineNumber)
                    ? ""
                    : panel.LandlineNumber.Trim();

                // The modules are looked up by the account number just copied from the panel, so
                // this must run after Account is set.
                var communicationInterfaces = GetPanelCommunicationModules(panelInternalApi.Account);
                panelInternalApi.CommunicationInterfaces = communicationInterfaces.OnboardCommunicationModules.ToStringArray();

                // TimeZone stays at its default when the user has no time zone id.
                if (patient.TimeZoneId.HasValue)
                {
                    panelInternalApi.TimeZone = _timeZoneServiceDataAccess.GetOlsonIdByTimeZoneId(patient.TimeZoneId.Value);
                }
                panelInternalApi.DeviceType = (PanelDeviceTypes)panel.DeviceType;

                return panelInternalApi;
            }
        }
        /// <summary>
        /// Packs up to three dotted parts into one integer; "1.2.3" gives 1*1000000 + 2*1000 + 3*1
        /// = 1002003. After the third part the multiplier is 0, so any further parts add nothing.
        /// </summary>
        private int ConvertVersionStringToInt(string versionString)
        {
            try
            {
                var multiplier = 1000000;
                var divisor = 1000;

                var intVersion = 0;
                foreach (var versionPart in versionString.Split('.'))
                {
                    intVersion += int.Parse(versionPart) * multiplier;
                    multiplier /= divisor;

                }

                return intVersion;
            }
            catch (Exception ex)
            {
                // A null string or a part that int.Parse rejects, such as "1.a", ends here and
                // yields -1.
                return -1;
            }
        }

        /// <summary>
        /// Counts panels whose service package code belongs to the Tordanix provider. No deletion
        /// flag is checked here, so the count covers every panel row on such a package.
        /// </summary>
        public async Task<int> GetNumberOfNonDeletedPanels()
        {
            using var ctx = new HC_DBEntities();

            // This query is never executed on its own; it is composed into the count below.
            var controlPanelServicePackageCodes = ctx.ControlPanelServicePackageCodes.Where(o =>
                o.CommunicationServiceProvider == (int)CommunicationServiceProvider.Tordanix);
            
            // Any over the composed query becomes a subquery, so the filter and CountAsync both
            // run in the database.
            var packages = await ctx.CpTbl.Where(o =>
                controlPanelServicePackageCodes.Any(p => p.ControlPanelServicePackageCodeId == o.ControlPanelServicePackageId)).CountAsync();
            
            return packages;
        }
    }
}
