/*
 * Processed file record with name, date, optional panel id and account, and content held both as
 * text and as bytes.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ProcFilesTbl
{
    public int iProcFileId { get; set; }

    public string sProcFile { get; set; }

    public DateTime? dProcFileDt { get; set; }

    public int? PanelId { get; set; }

    public string PanelAccount { get; set; }

    public string FileContent { get; set; }

    public byte[] ByteContent { get; set; }
}
