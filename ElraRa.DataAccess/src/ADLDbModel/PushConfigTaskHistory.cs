/*
 * History row for a push-config task: OriginalId, CpId, state, config set id and UTC update time.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PushConfigTaskHistory
{
    public int Id { get; set; }

    public int OriginalId { get; set; }

    public int CpId { get; set; }

    public int State { get; set; }

    public int ConfigSetID { get; set; }

    public DateTime UpdatedUtc { get; set; }
}
