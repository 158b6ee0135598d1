/*
 * Affiliated request whose type is fixed to ActivateAccount; every other field comes from
 * AffiliatedRequestBase.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public class AffiliatedActivateAccountRequest : AffiliatedRequestBase
    {
        public override AffiliatedRequestTypesEnum RequestType => AffiliatedRequestTypesEnum.ActivateAccount;
    }
}
