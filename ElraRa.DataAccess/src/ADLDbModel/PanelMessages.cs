/*
 * Message logged for a panel, keyed by a long id, carrying event and command text, with an
 * optional device type, user, GUID code and timestamps.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelMessages
{
    public long Message_Id { get; set; }

    public int? Message_IdMod { get; set; }

    public int Panel_ID { get; set; }

    public DateTime? UpdateTime { get; set; }

    public string EventMessage { get; set; }

    public int? DeviceType_Id { get; set; }

    public int? User_Id { get; set; }

    public Guid? MessageCode { get; set; }

    public DateTime? CreateDate { get; set; }

    public string CommandMessage { get; set; }

    /// <summary>
    /// Resolved through Panel_ID to the owning Panel_Info.
    /// </summary>
    public virtual Panel_Info Panel { get; set; }
}
