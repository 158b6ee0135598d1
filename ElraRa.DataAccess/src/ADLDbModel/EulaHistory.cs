/*
 * Records one acceptance by a user: a version, the acceptance time and two acceptance type
 * strings. It links to the user and to a collection of extra key/value rows, which the constructor
 * creates empty.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents EulaHistory
    /// </summary>
    public class EulaHistory
    {
        public EulaHistory()
        {
            EulaHistoryAdditionalData = new HashSet<EulaHistoryAdditionalData>();
        }

        public int Id { get; set; }
        public int UserId { get; set; }
        public string Version { get; set; }
        public DateTime Acceptance { get; set; }
        public String AcceptanceType { get; set; }
        public String PolicyAcceptanceType { get; set; }
        public virtual CmsUserTbl CmsUserTbl { get; set; }
        public virtual ICollection<EulaHistoryAdditionalData> EulaHistoryAdditionalData { get; set; }
    }
}
