/*
 * Defines the "LS" command, which carries only the access code passed to its base command type and
 * adds no argument fields.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.Commands.Maintenance
{
    [Serializable]
    public class EhcpSendEventsLog : TordaNixCommand
    {

        protected internal EhcpSendEventsLog(string accessCode)
            : base(accessCode)
        {
        }

        public override string CommandCode => "LS";
    }
}
