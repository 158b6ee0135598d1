/*
 * An error reply from the Bralatra SFDC server that carries a free-text description; its
 * constructor tags it with the GeneralError response type.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public class BralatraSfdcServerResponseGeneralError : BralatraSfdcServerResponseBase
    {
        public BralatraSfdcServerResponseGeneralError()
        {
            ResponseType = BralatraSfdcServerResponseTypesEnum.GeneralError;
        }

        public string ErrorDescription { get; set; }
    }
}
