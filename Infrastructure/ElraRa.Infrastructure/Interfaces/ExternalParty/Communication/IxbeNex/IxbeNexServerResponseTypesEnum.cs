/*
 * The two outcomes of parsing an IxbeNex reply: Success or Error.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex
{
    public enum IxbeNexServerResponseTypesEnum
    {
        Success,
        Error
    }
}
