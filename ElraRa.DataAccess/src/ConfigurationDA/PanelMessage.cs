/*
 * Message row for a panel, keyed by a long Message_Id, carrying event and command text with mostly
 * optional metadata, and linked to its Panel_Info through Panel_ID.
 */
using System;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class PanelMessage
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

    public virtual Panel_Info Panel_Info { get; set; }
}
