/*
 * Entity naming a process, with its optional iIntrvlUpdate value.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtProcTbl
{
    public int ActvtProcId { get; set; }

    public string ActvtProcName { get; set; }

    public int? iIntrvlUpdate { get; set; }
}
