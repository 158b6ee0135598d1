/*
 * Records one acceptance entry with a user id, version text and a non-nullable Acceptance time,
 * which reads as default(DateTime) when unset.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class EulaHistoryArchive
    {
        public int Id { get; set; }

        public int UserId { get; set; }

        public string Version { get; set; }

        public System.DateTime Acceptance { get; set; }

        public string AcceptanceType { get; set; }

        public long RowId { get; set; }

        public string PolicyAcceptanceType { get; set; }
    }
}
