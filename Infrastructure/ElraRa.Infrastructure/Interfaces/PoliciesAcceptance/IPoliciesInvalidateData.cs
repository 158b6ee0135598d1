/*
 * A sequence of user and policy-type entries to invalidate, with nothing added beyond enumeration.
 */
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IPoliciesInvalidateData : IEnumerable<IPolicyInvalidateData>
    {
    }
}
