/*
 * Holds one key/value string pair tied to EulaAcceptanceId, identified by a Guid Id, as plain
 * settable properties.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class EulaHistoryAdditionalDataArchive
    {
        public System.Guid Id { get; set; }

        public int EulaAcceptanceId { get; set; }

        public string ParameterKey { get; set; }

        public string ParameterValue { get; set; }

        public long RowId { get; set; }
    }
}
