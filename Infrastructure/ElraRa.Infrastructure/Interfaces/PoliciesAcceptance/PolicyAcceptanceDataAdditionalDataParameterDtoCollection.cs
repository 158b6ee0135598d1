/*
 * A list of acceptance parameters, tagged with the id of the acceptance they belong to.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public class PolicyAcceptanceDataAdditionalDataParameterDtoCollection : List<PolicyAcceptanceDataAdditionalDataParameterDto>
    {
        public int AcceptanceId { get; set; }
    }
}
