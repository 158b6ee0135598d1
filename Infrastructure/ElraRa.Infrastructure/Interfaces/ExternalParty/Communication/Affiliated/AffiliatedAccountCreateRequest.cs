/*
 * Affiliated request whose type is fixed to AccountCreate; every other field comes from
 * AffiliatedRequestBase.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public class AffiliatedAccountCreateRequest : AffiliatedRequestBase
    {
        public override AffiliatedRequestTypesEnum RequestType => AffiliatedRequestTypesEnum.AccountCreate;
    }
}
