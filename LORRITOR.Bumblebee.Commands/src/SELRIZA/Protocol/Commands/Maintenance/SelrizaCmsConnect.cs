/*
 * Gives the TordaNix CMS connect command its own SELRIZA type, passing the access code, address,
 * port and timeout unchanged to the base.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Maintenance;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Maintenance
{
    [Serializable]
    public class SelrizaCmsConnect : TordaNixCmsConnect
    {
        protected internal SelrizaCmsConnect(string accessCode, string address, int port, int timeout) : base(accessCode, address, port, timeout)
        { }
    }
}
