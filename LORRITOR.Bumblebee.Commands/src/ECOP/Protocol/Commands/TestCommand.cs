/*
 * Wraps a ready-made ECOP message string. ToEcopn returns the stored Ecopn text instead of
 * building one, so whatever text was passed in is used as is.
 */
using System;

using LORRITOR.Bumblebee.Commands.ECOP;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class TestCommand : ECOPCommand
    {
        public string Ecopn { get; set; }

        protected internal TestCommand()
            :base(0, "00", Guid.Empty)
        {
        }

        protected internal TestCommand(int panelId, string code, Guid id) : base(panelId,code,id)
        {
        }

        protected internal TestCommand(PanelType panelType, int messageNumber, bool isAck, int panelId, char messageType, string code, Guid id) 
            : base (panelType,messageNumber,isAck,panelId,messageType,code,id)
        {
        }

        /// <summary>
        /// Uses code "00", an empty message id and the given panel. Only this constructor sets
        /// Ecopn, so after the other constructors ToEcopn returns null unless the property is
        /// assigned.
        /// </summary>
        protected internal TestCommand(string ecopn, int panelId)
            : base(panelId, "00", Guid.Empty)
        {
            Ecopn = ecopn;
        }

        public override string ToEcopn()
        {
            return Ecopn;
        }
    }
}
