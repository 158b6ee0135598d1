using Log = ElraRa.Infrastructure.Logging;

using System;
using System.Collections.Generic;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Logging;
using System.Data.SqlClient;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Maintenance.ADLTask
{
    /// <summary>
    /// This is the Adl Task Handler file that consists all the methods needed to handle the task and call the ADL methods needed when called from outside the 
    /// ElraRa.Infra layer.
    /// </summary>
    public class AdlTaskHandler : IAdlTaskHandler
    {
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
        private readonly IAdlRulesHandler _adlRulesHandler;
        public AdlTaskHandler(IAdlRulesHandler adlRulesHandler, IPanelsDataManagerAdl panelsDataManagerAdl)
        {
            _adlRulesHandler = adlRulesHandler;
            _panelsDataManagerAdl = panelsDataManagerAdl;
        }
        /// <summary>
        /// This method saves the ADL rules for the panel received; returns false if saving fails
        /// </summary>
        /// <param name="panelId">Id of the panel received</param>
        /// <param name="configSetId">Configuraiton set id to be loaded on the panel received</param>
        /// <returns></returns>
        [Log.Monitor()]
        public bool CreateNewTask(int panelId, int configSetId)
        {
            bool _IsNewWork;
            try
            {
                // The account is passed as an empty string and configSetId is not used; only the
                // panel id picks the rules that are saved.
                this._adlRulesHandler.SaveRulesForAccount(string.Empty, panelId);
                _IsNewWork = true;
            }
            catch 
            {
                _IsNewWork = false;
            }

            return _IsNewWork;
        }

        /// <summary>
        /// This method is used to handle tasks, cancellation and change of priority
        /// </summary>
        /// <param name="panelId">Id of the panel received</param>
        /// <param name="configSetId">Configuraiton set id to be loaded on the panel received</param>
        [Log.Monitor()]
        public void CreateNewTaskAndHandlePrevTasks(int panelId, int configSetId)
        {
            // The current push state is read before the queued pushes are changed, so a failed
            // push can still delay the new one below.
            var panelCurrState = this._panelsDataManagerAdl.GetPanelPushConfigState(panelId, (int)PanelPushConfigState.InProgress);
            DateTime dtNow = DateTime.UtcNow;
            // The states to ignore are the queued and running ones, and those pushes are
            // superseded with a next time of five minutes from now.
            this._panelsDataManagerAdl.SetPanelPushConfigState(panelId, this.GetPushConfigStatesToIgnore(), (int)PanelPushConfigState.NewIgnore, dtNow.AddMinutes(5.0));
            // A state is only read when it has a value, so a panel with no earlier push gets no
            // extra delay.
            if (panelCurrState.HasValue && (panelCurrState.Value == (int)PanelPushConfigState.AlertedFailed ||
                panelCurrState.Value == (int)PanelPushConfigState.Failed))
            {
                // After a failed or alerted failed push, the new push starts 15 minutes later
                // instead of right away; the superseded pushes still use five minutes.
                dtNow = dtNow.AddMinutes(15.0);
            }
            var prevConfigSetId = this._panelsDataManagerAdl.GetPanelPushConfigSetId(panelId);
            // A new push is only queued when the configuration set differs from the stored one, so
            // repeating the same set adds nothing.
            if (prevConfigSetId != configSetId)
                this._panelsDataManagerAdl.AddPanelNewPushConfigState(panelId, false, configSetId, (int)PanelPushConfigState.New, dtNow);
        }

        /// <summary>
        /// This is the process for whenever there is an issue in the remote set and it has to be rescheduled for the next 5 mins
        /// </summary>
        /// <param name="panelId">Id of the panel received</param>
        /// <returns></returns>
        [Log.Monitor()]
        public bool UpdateRetry(int panelId)
        {
            bool retVal = false;
            var dtNow = DateTime.UtcNow;
            var procNextTime = dtNow.AddMinutes(5.0);
            // The retry is scheduled five minutes from now, using the same queued and running
            // states as the new task logic.
            retVal = this._panelsDataManagerAdl.UpdatePanelPushConfigRetry(panelId, this.GetPushConfigStatesToIgnore(), procNextTime);

            return retVal;
        }
        /// <summary>
        /// The below are the task states that are to be taken into consideration while scheduling the panel for remote set
        /// These states are the panels that are already in queue and the ones that are currently running.
        /// </summary>
        /// <returns></returns>
        [Log.Monitor()]
        private IEnumerable<int?> GetPushConfigStatesToIgnore()
        {
            // These states mark pushes that are queued or running, so the same set serves for
            // superseding and for retries.
            return new int?[2] { (int)PanelPushConfigState.InProgress, (int)PanelPushConfigState.NewIgnore };
        }

    }
}
