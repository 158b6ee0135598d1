/*
 * Join entity pairing one Actions row with one ActionGroups row through ActionId and
 * ActionGroupId, with its own IsDefault flag and timestamps.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActionsInActionGroups
{
    public int Id { get; set; }

    public int ActionId { get; set; }

    public int ActionGroupId { get; set; }

    public bool IsDefault { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime UpdatedDate { get; set; }

    public virtual Actions Action { get; set; }

    public virtual ActionGroups ActionGroup { get; set; }
}
