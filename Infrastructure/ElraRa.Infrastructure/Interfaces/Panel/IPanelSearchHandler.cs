/*
 * Searches panels by filter, lists command details optionally narrowed by a guid, and fetches
 * configuration information for a filter.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelSearchHandler
    {
        IPanelsDetailsSearchResult PanelSearch(IPanelSearchFilter filters);
        List<IPanelCommandType> CommandsDetailsList(Guid? guid);
        IPanelInformationValidationSchemaType GetPanelConfigurationInformation(IConfigurationInformationFilter filters);
    }
}
