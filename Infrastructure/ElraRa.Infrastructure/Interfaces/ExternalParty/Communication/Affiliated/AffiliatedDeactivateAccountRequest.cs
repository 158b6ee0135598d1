/*
 * Affiliated request whose type is fixed to DeactivateAccount; every other field comes from
 * AffiliatedRequestBase.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public class AffiliatedDeactivateAccountRequest : AffiliatedRequestBase
    {
        public override AffiliatedRequestTypesEnum RequestType => AffiliatedRequestTypesEnum.DeactivateAccount;
    }
}
