/*
 * Two plain property classes for account state rows, keyed by account, external system name and
 * state type, each holding its value as a string.
 */
namespace ElraRa.DataAccess.Archive;

public class AccountStatesArchive
{
    public int Id { get; set; }

    public int AccountId { get; set; }

    public string ExternalSystemName { get; set; } = null!;

    public string StateType { get; set; } = null!;

    public string StateValue { get; set; } = null!;

    public DateTime CreatedUtc { get; set; }
    public DateTime? UpdatedUtc { get; set; }
    public long RowId { get; set; }
}

/// <summary>
/// Has the same fields as AccountStatesArchive but no UpdatedUtc, so each row carries only a
/// creation time.
/// </summary>
public class AccountStatesHistoryArchive
{
    public int Id { get; set; }

    public int AccountId { get; set; }

    public string ExternalSystemName { get; set; } = null!;

    public string StateType { get; set; } = null!;

    public string StateValue { get; set; } = null!;

    public DateTime CreatedUtc { get; set; }
    public long RowId { get; set; }
}
