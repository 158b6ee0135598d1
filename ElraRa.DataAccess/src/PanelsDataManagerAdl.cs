/*
 * Reads and updates control panel records through a fresh HC_DBEntities context per call, disposed
 * when the call ends. Account, abnormal activity sensitivity and service package come from the
 * CpTbl row whose CpId matches the panel id. Push config update queries match
 * PushConfigUpdatePanelTaskTable rows by the panel id rendered as a string. The two push config
 * setters both hand their work to UpdatePushConfigRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.SystemParameters;
using ElraRa.Infrastructure.Interfaces.TimeZone;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        private readonly ITimeZoneServiceDataAccess _timeZoneServiceDataAccess;
        private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;
        private readonly ISystemParametersManager _systemParametersManager;
        /// <summary>
        /// Tags log entries with this type and the PanelsDataManager logical unit.
        /// </summary>
        readonly Logger _logger = new Logger(typeof(PanelsDataManagerAdl), ElraRaLogicalUnit.PanelsDataManager);

        public PanelsDataManagerAdl(
            ITimeZoneServiceDataAccess timeZoneServiceDataAccess,
            IDateTimeProviderDataAccess dateTimeProviderDataAccess,
            ISystemParametersManager systemParametersManager)
        {
            _timeZoneServiceDataAccess = timeZoneServiceDataAccess;
            _dateTimeProviderDataAccess = dateTimeProviderDataAccess;
            _systemParametersManager = systemParametersManager;
        }

        #region [ ACCOUNT ]

        /// <inheritdoc/>
        public string GetPanelAccountByCpId(int cpid)
        {
            try
            {
                //Get the Account out of the CpTbl
                using (var hcdb = new HC_DBEntities())
                {
                    // FirstOrDefault means an unknown cpid yields a null row, and so a null
                    // account, rather than an exception.
                    CpTbl cp = hcdb.CpTbl.FirstOrDefault(o => o.CpId == cpid);
                    return cp?.Account;
                }
            }
            catch (Exception e)
            {
                // A bare throw rethrows the caught exception with its original stack trace, and
                // nothing is logged here.
                throw;
            }
        }

        #endregion


        public decimal? GetPanelAbnormalActivitySensitivity(int panelId)
        {
            try
            {
                //Get the IAS out of the UsrTbl
                using (var hcdb = new HC_DBEntities())
                {
                    // First throws InvalidOperationException when no panel matches. A matching
                    // panel without a CpUsrTbl row returns null through the null-conditional.
                    return hcdb.CpTbl.First(o => o.CpId == panelId).CpUsrTbl?.AbnormalActivitySensitivity;
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        public LORRITOR.Zeus.Core.Model.Enums.PanelServicePackages GetPanelServicePackage(int panelId)
        {
            try
            {
                using (var hcdb = new HC_DBEntities())
                {
                    // First throws when the panel is missing. The cast does not check the stored
                    // id, so a value with no enum member passes through as an unnamed enum value.
                    return (LORRITOR.Zeus.Core.Model.Enums.PanelServicePackages)hcdb.CpTbl.First(o => o.CpId == panelId).ControlPanelServicePackageId;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #region [ PUSH CONFIG UPDATES ]
        /// <inheritdoc/>
        public int? GetPanelPushConfigSetId(int panelId)
        {
            try
            {
                using (var hcdb = new HC_DBEntities())
                {
                    // iCpId holds text, so panelId is compared through ToString(). Sorting by
                    // ConfigSetID descending picks the highest set: rows with 3 and 7 give 7, and
                    // no rows give null.
                    PushConfigUpdatePanelTaskTable pushConfigRow = hcdb.PushConfigUpdatePanelTaskTable.OrderByDescending(p => p.ConfigSetID).FirstOrDefault(o => o.iCpId == panelId.ToString());
                    return pushConfigRow?.ConfigSetID;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <inheritdoc/>
        public int? GetPanelPushConfigState(int panelId, int stateValue)
        {
            try
            {
                using (var hcdb = new HC_DBEntities())
                {
                    // The comparison is strictly below stateValue. With no ordering, the database
                    // decides which row is returned when several match, and none matching gives
                    // null.
                    PushConfigUpdatePanelTaskTable pushConfigRow = hcdb.PushConfigUpdatePanelTaskTable.FirstOrDefault(o => o.iCpId == panelId.ToString() && o.State < stateValue);
                    return pushConfigRow?.State;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <inheritdoc/>
        public int? GetPanelCurrentPushConfigState(int panelId)
        {
            try
            {
                using (var hcdb = new HC_DBEntities())
                {
                    // Picks the same row as GetPanelPushConfigSetId (the highest ConfigSetID for
                    // the panel) but returns its State.
                    PushConfigUpdatePanelTaskTable pushConfigRow = hcdb.PushConfigUpdatePanelTaskTable.OrderByDescending(p => p.ConfigSetID).FirstOrDefault(o => o.iCpId == panelId.ToString());
                    return pushConfigRow?.State;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <inheritdoc/>
        public bool SetPanelPushConfigState(int panelId, IEnumerable<int?> notInStates, int newState, DateTime newStartTime)
        {
            try
            {
                // Arguments go as panel, excluded states, start time, new state, then false. The
                // retry method passes null for the state and true instead.
                return UpdatePushConfigRow(panelId, notInStates, newStartTime, newState, false);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <inheritdoc/>
        public bool UpdatePanelPushConfigRetry(int panelId, IEnumerable<int?> notInStates, DateTime? newStartTime)
        {
            try
            {
                // No new state is given here, and the true flag separates this path from
                // SetPanelPushConfigState.
                return UpdatePushConfigRow(panelId, notInStates, newStartTime, null, true);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion [ PUSH CONFIG UPDATES ]
    }
}
