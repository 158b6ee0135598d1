/*
 * Period row with optional short values for interval start, interval end and duration.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PeriodTbl
{
    public int iPeriodId { get; set; }

    public short? iIntrvlStart { get; set; }

    public short? iIntrvlEnd { get; set; }

    public short? iDurtn { get; set; }
}
