/*
 * Records the outcome of a push-config request for a panel. UpdateStateForControlPanel resolves
 * the panel id from an account id and ignores stale panel replies. On state 4 it has
 * GetScenarioConfig finalize the configuration set. It then stores the new push-config state and,
 * for state 4, updates the pattern-locked date through the user data access. Dependencies are
 * resolved from the IoC container when the helper is created.
 */
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Interfaces.Api;

namespace BL.Maintenance.PushConfig
{
    internal class PushConfigDbHelper
    {
        private readonly Logger _logger = new Logger(typeof(PushConfigDbHelper), ElraRaLogicalUnit.BLPushMaintenance);
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl = IocManager.Instance.Resolve<IPanelsDataManagerAdl>();
        private readonly IADLUserDataAccess _userDataAccess = IocManager.Instance.Resolve<IADLUserDataAccess>();


        #region Handle PushConfig requests

        /// <summary>
        /// Update state for control panel
        /// </summary>
        /// <param name="accountId">Account ID</param>
        /// <returns>True if succeed in update or false otherwise</returns>
        public bool UpdateStateForControlPanel(string accountId, int state, out string errMsg, bool bPanelResponse = false)
        {
            bool bRes = true;
            errMsg = string.Empty;
            _logger.Info("UpdateStateForControlPanel", $"--------------------> Start update status for control panel number {accountId} with status = {state} <--------------------");
            try
            {
                int? panelId = _panelsDataManagerAdl.GetPanelIdByAccountIdentifier(accountId);
                // When no panel is found, the account id itself is used as the panel id, so it
                // must then be a numeric string; otherwise int.Parse below throws, and the outer
                // catch returns false with the exception message in errMsg.
                string panelIdStr = panelId.HasValue ? panelId.ToString() : string.Empty;
                if (string.IsNullOrWhiteSpace(panelIdStr))
                {
                    panelIdStr = accountId;
                }

                if (bPanelResponse)
                {
                    int? iCurrentPushConfigState = _panelsDataManagerAdl.GetPanelCurrentPushConfigState(int.Parse(panelIdStr));
                    // A panel reply that arrives while the stored state is 1 is treated as
                    // belonging to an earlier task: nothing is updated and true is returned.
                    if (iCurrentPushConfigState == 1)
                    {
                        _logger.Info("UpdateStateForControlPanel", $"Update panel id  {panelIdStr} the reply is for an old task, therefore it is ignored");
                        return true;
                    }
                }
                _logger.Info("UpdateStateForControlPanel", $"Control panel ID {accountId} ");
                string name = _panelsDataManagerAdl.GetPanelAccountByCpId(int.Parse(panelIdStr));
                if (panelIdStr != "")
                {
                    int iCpId = int.Parse(panelIdStr);
                    // Only state 4 triggers the configuration set update; any other state is
                    // logged as finished with an error but is still written by the state update
                    // below.
                    if (state == 4)// Successfully to update
                    {
                        try
                        {
                            _logger.Info("UpdateStateForControlPanel", $"Update account id  {panelIdStr} with new config set id by analizer service");
                            GetScenarioConfig gtcfg = new GetScenarioConfig();

                            // A non-OK result or an exception sets the result to false, but the
                            // state write below still runs.
                            if (gtcfg.SetCnfigSet(iCpId) != eError.OK)
                            {
                                _logger.Info("UpdateStateForControlPanel", $"Config set id is not OK, Please check in the data base"); bRes = false;
                            }
                        }
                        catch (Exception theException)
                        {
                            _logger.Error(theException, "UpdateStateForControlPanel");
                            bRes = false;
                        }

                        if (bRes)
                            _logger.Info("UpdateStateForControlPanel", $"Panel number {name} Successfully updated ");
                    }
                    else
                        _logger.Info("UpdateStateForControlPanel", $"Update panel mumber  {name}  with new config file finish with error ");
                }
                else
                    _logger.Info("UpdateStateForControlPanel", $"Panel mumber  {name}  is not exist in the Data base ");

                // Writes the given state along with the array {4, 5} and a time five minutes after
                // the current UTC time; at 10:00 UTC, for example, it passes 10:05.
                _panelsDataManagerAdl.SetPanelPushConfigState(int.Parse(panelIdStr), new int?[] { 4, 5 }, state, DateTime.UtcNow.AddMinutes(5));
                // On state 4 the method returns true right after updating the pattern-locked date,
                // even when the configuration set update set bRes to false, and the closing log
                // line is skipped.
                if (state == 4)
                {
                    UpdatePatternLockedDate(int.Parse(panelIdStr));
                    return true;
                }

            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                _logger.Error(ex, "UpdateStateForControlPanel");
                bRes = false;

            }
            _logger.Info("UpdateStateForControlPanel", $"--------------------> End update status for control panel number {accountId}<--------------------");
            return bRes;
        }

        /// <summary>
        /// Update the last time the patternlocked was requested to be sent for a given panel.
        /// or update the last time that push config was sent to panel.
        /// </summary>
        /// <param name="panelId">The panelId</param>
        private void UpdatePatternLockedDate(int panelId)
        {
            _userDataAccess.UpdatePatternLockedDate(panelId);
        }

        #endregion
    }
}
