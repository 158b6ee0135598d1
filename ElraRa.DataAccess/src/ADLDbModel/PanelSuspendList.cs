/*
 * Suspension period for a panel; a null SuspendEnd leaves the period without an end.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelSuspendList
{
    public int Id { get; set; }

    public int PanelId { get; set; }

    public DateTime SuspendStart { get; set; }

    public DateTime? SuspendEnd { get; set; }

    public virtual Panel_Info Panel { get; set; }
}
