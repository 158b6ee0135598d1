/*
 * The IxbeNex error reply that ParseResponse builds when the JSON has an "error" field, holding
 * that field and "error_description".
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex
{
    public class IxbeNexServerResponseError : IxbeNexServerResponseBase
    {
        public override IxbeNexServerResponseTypesEnum ResponseType => IxbeNexServerResponseTypesEnum.Error;
        public string Error { get; set; }
        public string ErrorDescription { get; set; }
    }
}
