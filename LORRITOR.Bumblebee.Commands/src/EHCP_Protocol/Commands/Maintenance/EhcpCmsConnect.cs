/*
 * Gives the connect command its own type name and passes the access code, address, port and
 * timeout unchanged to the inherited connect command.
 */
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Maintenance;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance
{
    [System.Serializable]
    public class EhcpCmsConnect : TordaNixCmsConnect
    {
        protected internal EhcpCmsConnect(string accessCode, string address, int port, int timeout) : base(accessCode, address, port, timeout)
        {
        }
    }
}
