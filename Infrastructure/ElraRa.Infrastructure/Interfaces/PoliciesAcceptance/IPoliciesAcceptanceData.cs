/*
 * A sequence of policy acceptance entries that adds nothing beyond enumeration.
 */
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IPoliciesAcceptanceData : IEnumerable<IPolicyAcceptanceDataBase>
    {
    }
}
