/*
 * Maps a PanelId to one endpoint string and an optional CommunicationType, with no logic.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class PanelsEndPointArchive
    {
        public int PanelId { get; set; }

        public string PanelEndPoint { get; set; }

        public long RowId { get; set; }

        public Nullable<int> CommunicationType { get; set; }
    }
}
