/*
 * The outcome of sending a command to a panel: only the response code, which is set at
 * construction and cannot be changed.
 */
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public class SendCommandToPanelResultDto
    {
        public SendCommandToPanelResultDto(ResponseCode responseCode)
        {
            ResponseCode = responseCode;
        }

        public ResponseCode ResponseCode { get; }
    }
}
