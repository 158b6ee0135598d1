/*
 * Carries a free-text message to a panel through the ECOP base, with the caller supplying the
 * command code and recording the user who sent it. PanelId returns the id given at construction
 * instead of reading the header.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Commands.ECOP.Protocol;
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Commands.NonProtocolCommands
{
    [Serializable]
    public sealed class SendTextCommand : ECOPCommand
    {
        [DataMember]
        [StringArgumentFormatter(1, 160)]
        public string CommandText { get; private set; }

        /// <summary>
        /// Set once from the constructor, so it stays the same even if Header.PanelId is changed
        /// later.
        /// </summary>
        private readonly int _panelId;

        /// <summary>
        /// The code goes through the base Initialize, so the two-character check in the CommandCode
        /// setter is not applied.
        /// </summary>
        internal SendTextCommand(int panelId, Guid messageId, int userId, string commandText, string commandCode) : base(panelId, commandCode, messageId)
        {
            MessageId = messageId;
            ExecuterUserId = userId;
            _panelId = panelId;
            CommandText = commandText;
        }

        public override int PanelId
        {
            get { return _panelId; }
        }
    }
}
