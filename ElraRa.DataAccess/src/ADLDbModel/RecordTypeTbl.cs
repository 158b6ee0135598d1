/*
 * Lookup row mapping a record type id to its name.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class RecordTypeTbl
{
    public int RecordTypeId { get; set; }

    public string RecordType { get; set; }
}
