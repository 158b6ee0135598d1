/*
 * Join row linking a PanelCommandTypes row to a PanelTypeVersionRanges row by their two ids.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class PanelCommandTypePanelTypes
    {
        public int Id { get; set; }
        public int PanelCommandTypeId { get; set; }
        public int PanelTypeVersionRangeId { get; set; }

        public virtual PanelCommandTypes PanelCommandType { get; set; }
        public virtual PanelTypeVersionRanges PanelTypeVersionRange { get; set; }
    }
}
