using System;
using System.Collections.Generic;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using Log = ElraRa.Infrastructure.Logging;

namespace BL.Maintenance.BackOffice
{
    /// <summary>
    /// Serves the panel search methods that need to be called from outside ElraRa.Infra.
    /// The calls are passed on to the panels data manager.
    /// </summary>
    public class PanelSearchHandler : IPanelSearchHandler
    {
       /// <summary>
       /// Every search, command list and configuration lookup goes through this data manager, so
       /// the handler itself holds no panel state.
       /// </summary>
       private  readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
        private readonly Logger _logger = new Logger(typeof(PanelSearchHandler),ElraRaLogicalUnit.Methods);
      

        /// <summary>
        /// The data manager is supplied from outside; the handler does not create or dispose it.
        /// </summary>
        public PanelSearchHandler(IPanelsDataManagerAdl panelsDataManagerAdl)
        {
             _panelsDataManagerAdl = panelsDataManagerAdl;
        }
       
         /// <summary>
        /// This is the panel details search for the BO and Dashboard, filtered by the given fields.
        /// </summary>
        /// <param name="filters"></param>
        /// <returns></returns>
        [Log.Monitor()]
        public IPanelsDetailsSearchResult PanelSearch(IPanelSearchFilter filters)
        {
            // The result comes straight from the data manager, and no null check or filtering is
            // done here.
            IPanelsDetailsSearchResult _PanelsDetailsSearchResult = null;
            _PanelsDetailsSearchResult = this._panelsDataManagerAdl.PanelsDetailsSearch(filters);
            return _PanelsDetailsSearchResult;

        }


        /// <summary>
        /// This is the command details list.
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        [Log.Monitor()]
        public List<IPanelCommandType> CommandsDetailsList(Guid? guid)
        {
            List<IPanelCommandType> _PanelCommandsDetailsList = null;
            // The nullable guid goes to the data manager as it is, so how a null guid is handled
            // depends on that call.
            _PanelCommandsDetailsList = this._panelsDataManagerAdl.CommandsDetailsList(guid);

            return _PanelCommandsDetailsList;
        }

        /// <summary>
        /// Gets panel configuration information for registration.
        /// </summary>
        /// <param name="filters"></param>
        /// <returns></returns>
        [Log.Monitor()]
        public IPanelInformationValidationSchemaType GetPanelConfigurationInformation(IConfigurationInformationFilter filters)
        {
            IPanelInformationValidationSchemaType panelConfigInfo = null;
            // The configuration information is read through the same data manager that serves the
            // panel search.
            panelConfigInfo = this._panelsDataManagerAdl.GetPanelConfigurationInformation(filters);
            return panelConfigInfo;
        }
    }
}
