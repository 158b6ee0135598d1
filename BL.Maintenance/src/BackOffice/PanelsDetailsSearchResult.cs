/*
 * Carries panel detail search results as a count plus a list of panel data entries.
 */
using System.Collections.Generic;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace BL.Maintenance.BackOffice
{
    public class PanelsDetailsSearchResult : IPanelsDetailsSearchResult
    {
        public int ResultCount { get; set; }
        public List<IPanelsDetailsSearchResultPanelData> Panels { get; set; }

        public PanelsDetailsSearchResult()
        {
            // Panels starts as an empty list, so it is not null after construction; ResultCount is
            // set separately, not kept in step with it.
            Panels = new List<IPanelsDetailsSearchResultPanelData>();
        }
    }
}
