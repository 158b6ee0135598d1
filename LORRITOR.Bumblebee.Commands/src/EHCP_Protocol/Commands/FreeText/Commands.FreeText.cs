/*
 * Sends a command whose code and text the caller chooses, built on the TordaNix base with an
 * access code. The code is fixed at construction and cannot be changed afterwards, while the text
 * can be replaced later through its setter.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.FreeText
{
    [Serializable]
    public class EhcpFreeTextCommand : TordaNixCommand
    {

        /// <summary>
        /// Set only by the constructor, and no length check is made on it here.
        /// </summary>
        private readonly string _commandCode = null;
        private string _commandText = null;

        internal EhcpFreeTextCommand(
            string accessCode,
            string commandCode,
            string commandText)
            : base(accessCode)
        {
            _commandCode = commandCode;
            CommandText = commandText;
        }
        
        /// <summary>
        /// The text is passed through as given, and this class does not trim or check it.
        /// </summary>
        [StringArgumentFormatter(5, 30)]
        public string CommandText
        {
            get { return _commandText; }
            set { _commandText = value; }
        }

        public override string CommandCode
        {
            get { return _commandCode; }
        }
    }
}
