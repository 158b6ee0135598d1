/*
 * Affiliated request whose type is fixed to DeleteAccount; every other field comes from
 * AffiliatedRequestBase.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public class AffiliatedDeleteAccountRequest : AffiliatedRequestBase
    {
        public override AffiliatedRequestTypesEnum RequestType => AffiliatedRequestTypesEnum.DeleteAccount;
    }
}
