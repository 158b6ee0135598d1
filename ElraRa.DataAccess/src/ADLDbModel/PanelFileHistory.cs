/*
 * One file record for a panel, keyed by a GUID, holding the account, file id, name, text data and
 * creation time.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelFileHistory
{
    public Guid Id { get; set; }

    public int PanelId { get; set; }

    public string Account { get; set; }

    public long FileId { get; set; }

    public string FileName { get; set; }

    public string Data { get; set; }

    public DateTime CreateDateUtc { get; set; }

    /// <summary>
    /// Optional, so a file need not belong to a batch.
    /// </summary>
    public Guid? BatchId { get; set; }

    public virtual CpTbl Panel { get; set; }
}
