/*
 * Gives the TordaNix remote PSTN disconnect command a SELRIZA type, forwarding the access code,
 * action and time to the base unchanged.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Maintenance;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Maintenance
{
    [Serializable]
    public class SelrizaRemotePstnDisconnect : TordaNixRemotePstnDisconnect
    {
        protected internal SelrizaRemotePstnDisconnect(string accessCode, int action, int time) : base(accessCode, action, time)
        { }
    }
}
