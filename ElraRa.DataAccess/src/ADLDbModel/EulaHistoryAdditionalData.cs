/*
 * Stores one key/value parameter attached to an EulaHistory row, identified by a Guid and linked
 * through EulaAcceptanceId and the EulaAcceptance navigation.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents EulaHistoryAdditionalData
    /// </summary>
    public class EulaHistoryAdditionalData
    {
        public Guid Id { get; set; }

        /// <summary>
        /// FK to EulaHistory.Id
        /// </summary>
        public int EulaAcceptanceId { get; set; }

        public string ParameterKey { get; set; }
        public string ParameterValue { get; set; }
        public virtual EulaHistory EulaAcceptance { get; set; }
    }
}
