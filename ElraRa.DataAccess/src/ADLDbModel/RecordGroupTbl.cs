/*
 * Lookup row mapping a record group id to its name.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class RecordGroupTbl
{
    public int RecordGroupId { get; set; }

    public string RecordGroup { get; set; }
}
