/*
 * Updates per-panel database records that are looked up by account string. Each method opens its
 * own HC_DBEntities context and saves only when a matching row exists, so unknown accounts are
 * ignored without error. UpdatePanelVersionInformation stores the reported software version. When
 * that version rises across a configured threshold, it also clears hourly step records and first
 * step count times. The online-state path first resolves the account to a CpId, then passes that
 * id to a stored procedure helper.
 */
using System;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Constants;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.SystemParameters;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        /// <summary>
        /// Packs three parts into one comparable integer: for example, 2.5.3 gives 20000 + 500 + 3
        /// = 20503. Minor or micro values of 100 or more spill into the next slot, so minor 1 with
        /// micro 100 equals minor 2 with micro 0.
        /// </summary>
        private int CalculatedVersion(int major, int minor, int micro)
        {
                return (major * 10000) + (minor * 100) + micro;
        }

        public void UpdatePanelVersionInformation(string panelAccount, int major, int minor, int micro, int buildVersion, int? subVersion, int subBuildVersion)
        {
                //  update new software version
                using (HC_DBEntities entities = new HC_DBEntities())
                {
                    var panel = entities.CpTbl.FirstOrDefault(o => o.Account == panelAccount);

                    if (panel != null)
                    {
                        var newSvn = CalculatedVersion(major, minor, micro);
                        var oldSvn = CalculatedVersion(string.IsNullOrWhiteSpace(panel.MajorSoftwareVersion) ? 0 : Int32.Parse(panel.MajorSoftwareVersion),
                                                                string.IsNullOrWhiteSpace(panel.MinorSoftwareVersion) ? 0 : Int32.Parse(panel.MinorSoftwareVersion),
                                                                string.IsNullOrWhiteSpace(panel.MicroSoftwareVersion) ? 0 : Int32.Parse(panel.MicroSoftwareVersion));

                        panel.MajorSoftwareVersion = major.ToString();
                        panel.MinorSoftwareVersion = minor.ToString();
                        panel.MicroSoftwareVersion = micro.ToString();
                        panel.BuildVersion = buildVersion;
                        panel.SubVersion = subVersion;
                        panel.SubBuildVersion = subBuildVersion;

                        //  reset step count data when upgrading from a version up to the configured
                        //  first step count version to a later one
                        if (newSvn > oldSvn)
                        {
                            var parameter = new SystemParameterData
                            {
                                SystemParameterKey = new SystemParameterKey
                                {
                                    CallerIdentifier = SystemParameterKey.CallerIdentifierDefault,
                                    CallerName = "PanelVersionStepCountInitializer"
                                }
                            };

                            // Reads the threshold from the loaded system parameter definitions and
                            // parses it as an integer. It is compared directly against the packed
                            // values from CalculatedVersion.
                            var defaultFirstStepCountParameterValue = Int32.Parse(_systemParametersManager.LoadDefenition(parameter)
                                .ToList()
                                .Find(p => p.Key == SystemParameterConstants.PanelVersionStepCountFirstKey).Value);

                            // Resets only when the version crosses the threshold. With a threshold
                            // of 20500, going from 20400 to 20503 resets, and going from 20500 to
                            // 20600 also resets because of the <=. Going from 20503 to 20600 does
                            // not.
                            if (newSvn > defaultFirstStepCountParameterValue && oldSvn <= defaultFirstStepCountParameterValue)
                            {
                                // The removals and the nulled FirstStepCountTime values are
                                // tracked by the same context as the version fields. They are
                                // committed together by the single SaveChanges below.
                                entities.ResidentHourlyStepRecords.RemoveRange(panel.ResidentHourlyStepRecords);
                                var installations = entities.InstallationTbl.Where(o => o.iCpId == panel.CpId && o.FirstStepCountTime != null);

                                foreach (var installation in installations)
                                {
                                    installation.FirstStepCountTime = null;
                                }
                            }
                        }

                        // Runs on every call that finds the panel, so the version fields are saved
                        // whether or not a reset happened.
                        entities.SaveChanges();
                    }
                }
        }

        public void UpdateAccountEmergencyPhoneModifications(string panelAccount, bool allowEmergencyPhoneModifications)
        {
                using (HC_DBEntities entities = new HC_DBEntities())
                {
                    CpTbl panel = entities.CpTbl.FirstOrDefault(o => o.Account == panelAccount);

                    if (panel != null)
                    {
                        panel.AllowEmergencyPhoneModifications = allowEmergencyPhoneModifications;

                        entities.SaveChanges();
                    }
                }
        }

        public void UpdateOlsonId(string panelAccount, int timeZoneId)
        {
                //  Update Olson ID
                using (HC_DBEntities entities = new HC_DBEntities())
                {
                    // The time zone is stored on the CpUsrTbl row linked through iCpId, not on
                    // CpTbl. If several user rows match the account, only the first one is
                    // updated.
                    CpUsrTbl panel = (from cpusr in entities.CpUsrTbl
                                      join cp in entities.CpTbl on cpusr.iCpId equals cp.CpId
                                      where cp.Account == panelAccount
                                      select cpusr).FirstOrDefault();

                    if (panel != null)
                    {
                        panel.TimeZoneId = timeZoneId;

                        entities.SaveChanges();
                    }
            }
        }

        /// <summary>
        /// Returns null when no panel has the account, which lets SetPanelOnlineState skip the
        /// stored procedure call.
        /// </summary>
        private int? GetCpId(string panelAccount)
        {
                using (HC_DBEntities entities = new HC_DBEntities())
                {
                    int? panelId = null;
                    CpTbl panel = entities.CpTbl.FirstOrDefault(o => o.Account == panelAccount);

                    if (panel != null)
                    {
                        panelId = panel.CpId;
                    }

                    return panelId;
                }            
        }

        /// <summary>
        /// Makes two database round trips: a context lookup for the id, then the stored procedure.
        /// </summary>
        public void SetPanelOnlineState(string panelAccount, bool isOnline)
        {
                var panelId = GetCpId(panelAccount);

                if (panelId.HasValue)
                {
                    SetPanelOnlineState(panelId.Value, isOnline);
                }
        }

        /// <summary>
        /// Takes the CpId directly and does no existence check of its own.
        /// </summary>
        public void SetPanelOnlineState(int panelId, bool isOnline)
        {
                StoredProcedureHelper.PanelSaveOnlineState(panelId, isOnline);
        }
    }
}
