/*
 * Defines a connect command for this device family that adds nothing of its own; every constructor
 * argument goes unchanged to TordaNixCmsConnect.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Maintenance;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.Maintenance
{
    [Serializable]
    public class SysanoCmsConnect : TordaNixCmsConnect
    {
        protected internal SysanoCmsConnect(string accessCode, string address, int port, int timeout) : base(accessCode, address, port, timeout)
        {
        }
    }
}
