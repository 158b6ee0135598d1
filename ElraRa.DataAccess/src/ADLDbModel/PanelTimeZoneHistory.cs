/*
 * Time zone held by a panel from Started; a null Ended means no end is recorded.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelTimeZoneHistory
{
    public int Id { get; set; }

    public int PanelId { get; set; }

    public int TimeZoneId { get; set; }

    public DateTime Started { get; set; }

    public DateTime? Ended { get; set; }

    public virtual CpTbl Panel { get; set; }
}
