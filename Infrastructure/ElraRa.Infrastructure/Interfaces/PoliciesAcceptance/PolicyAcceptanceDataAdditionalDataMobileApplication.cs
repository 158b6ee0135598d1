/*
 * Mobile-application extra data for an acceptance. On save it becomes a parameter collection with
 * one entry. On lookup, a stored collection matches when any entry has the
 * MobileApplicationIdentifier key and an equal value.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    /// <summary>A policy acceptance from a mobile application: its identifier is the one parameter stored and matched.</summary>
    public class PolicyAcceptanceDataAdditionalDataMobileApplication : IPolicyAcceptanceDataAdditionalDataMobileApplication
    {
        public string MobileApplicationIdentifier { get; set; }

        public PolicyAcceptanceClientTypeEnum AcceptanceClientType => PolicyAcceptanceClientTypeEnum.MobileApplication;

        public PolicyAcceptanceDataAdditionalDataParameterDtoCollection ToPolicyAcceptanceDtoCollection()
        {
            // AcceptanceId keeps its default of 0 in the collection built here.
            return new PolicyAcceptanceDataAdditionalDataParameterDtoCollection
            {
                new PolicyAcceptanceDataAdditionalDataParameterDto(EulaAcceptanceParameterTypesEnum.MobileApplicationIdentifier, MobileApplicationIdentifier)
            };
        }

        public bool CheckIsParametersMatch(PolicyAcceptanceDataAdditionalDataParameterDtoCollection parameters)
        {
            // The == operator compares strings ordinally and treats two nulls as equal, so an
            // unset identifier matches a stored null value. An empty collection returns false, and
            // a null collection throws ArgumentNullException from Any.
            return parameters.Any(o => o.Key == EulaAcceptanceParameterTypesEnum.MobileApplicationIdentifier && o.Value == MobileApplicationIdentifier);
        }
    }
}
