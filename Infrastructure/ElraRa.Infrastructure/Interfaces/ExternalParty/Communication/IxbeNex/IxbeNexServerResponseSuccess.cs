/*
 * The IxbeNex success reply that ParseResponse builds when no "error" field is present, taking the
 * "email" and "expires_in" JSON fields.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex
{
    public class IxbeNexServerResponseSuccess : IxbeNexServerResponseBase
    {
        public override IxbeNexServerResponseTypesEnum ResponseType => IxbeNexServerResponseTypesEnum.Success;
        public string UserEmail { get; set; }
        public int TokenExpiration { get; set; }
    }
}
