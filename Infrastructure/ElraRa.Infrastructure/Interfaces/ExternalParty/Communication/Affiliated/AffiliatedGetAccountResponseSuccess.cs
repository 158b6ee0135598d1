/*
 * GetAccount success reply. The constructor presets AccountReceived, and
 * AffiliatedResponseBase.ParseResponse fills MobilePhones from the reply's "MobilePhone" field as
 * a single string.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public class AffiliatedGetAccountResponseSuccess : AffiliatedResponseBase
    {
        public AffiliatedGetAccountResponseSuccess()
        {
            ResponseType = AffiliatedResponseTypesEnum.AccountReceived;
        }

        public string MobilePhones { get; set; }
    }
}
