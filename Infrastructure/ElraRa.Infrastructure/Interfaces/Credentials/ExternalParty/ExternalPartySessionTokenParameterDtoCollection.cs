/*
 * A list of session-token parameters that also records the id of the session token they belong to.
 */
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty
{
    public class ExternalPartySessionTokenParameterDtoCollection : List<ExternalPartySessionTokenParameterDto>
    {
        public int SessionTokenId { get; set; }
    }
}
