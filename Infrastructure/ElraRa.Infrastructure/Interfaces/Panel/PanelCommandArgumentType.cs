namespace ElraRa.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A command argument's type, holding the definition it was initialised with.
    /// </summary>
    public class PanelCommandArgumentType : IPanelCommandArgumentType
    {
        public DTOPanelCommandArgumentType Definition { get; private set; }

        public void Init(DTOPanelCommandArgumentType dto) => Definition = dto;
    }
}
