using System;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol
{
    /// <summary>
    /// Code "ZU"; the parse table maps it to this class.
    /// </summary>
    [Serializable]
    internal class GetAllScenariosCommand : ECOPCommand
    {
        protected internal GetAllScenariosCommand()
        { }

        protected internal GetAllScenariosCommand
          (int panelId, Guid id)
            : base(panelId, "ZU", id)
        { }

        public override string ToString()
        {
            // The string representation is always empty because the command carries no fields.
            return String.Format("");
        }
    }
}
