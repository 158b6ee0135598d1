/*
 * Lookup entity pairing an ActvtSigId with its ActvtSigType text.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtSigTbl
{
    public int ActvtSigId { get; set; }

    public string ActvtSigType { get; set; }
}
