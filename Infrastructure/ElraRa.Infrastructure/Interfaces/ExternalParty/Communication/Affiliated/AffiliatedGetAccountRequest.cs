/*
 * Affiliated request whose type is fixed to GetAccount; its fields come from
 * AffiliatedRequestBase.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public class AffiliatedGetAccountRequest : AffiliatedRequestBase
    {
        public override AffiliatedRequestTypesEnum RequestType => AffiliatedRequestTypesEnum.GetAccount;
    }
}
