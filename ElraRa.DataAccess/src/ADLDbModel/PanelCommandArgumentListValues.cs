/*
 * Entity row giving one Value and its Description in the list of a panel command argument, tied to
 * it through PanelCommandArgumentId.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class PanelCommandArgumentListValues
    {
        public int Id { get; set; }
        public int PanelCommandArgumentId { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }

        public virtual PanelCommandArguments PanelCommandArgument { get; set; }
    }
}
