/*
 * The base acceptance record, holding only an optional acceptance date.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IUserPolicyAcceptanceHistoryRecord
    {
        DateTime? AcceptanceDate { get; set; }
    }
}
