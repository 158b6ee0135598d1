/*
 * Lookup entity pairing an ActivityDevId with its ActivityDevType text.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtDevTbl
{
    public int ActivityDevId { get; set; }

    public string ActivityDevType { get; set; }
}
