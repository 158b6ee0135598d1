/*
 * Entity for a panel command type: a code, a name, a description, a total length and a GUID,
 * linked to its argument rows and to the panel-type rows it applies to.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelCommandTypes
{
    public int Id { get; set; }

    public string Code { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public int TotalLength { get; set; }

    public string CommandCodeName { get; set; }

    public Guid guid { get; set; }

    /// <summary>
    /// Starts as an empty set, so a new instance can take rows without a null check.
    /// </summary>
    public virtual ICollection<PanelCommandArguments> PanelCommandArguments { get; set; } = new HashSet<PanelCommandArguments>();

    public virtual ICollection<PanelCommandTypePanelTypes> PanelCommandTypePanelTypes { get; set; } = new HashSet<PanelCommandTypePanelTypes>();
}
