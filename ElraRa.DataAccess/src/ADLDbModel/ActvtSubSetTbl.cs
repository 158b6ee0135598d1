/*
 * Lookup entity pairing iSubSet with its lblSubSet text label.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtSubSetTbl
{
    public int iSubSet { get; set; }

    public string lblSubSet { get; set; }
}
