/*
 * A plain property class for one event-state record, with no behavior of its own.
 */
namespace ElraRa.DataAccess.Archive;

public class AccountEventStatesArchive
{
    public int Id { get; set; }

    public int AccountStateId { get; set; }

    /// <summary>
    /// Starts as null despite its non-nullable type until a caller assigns it.
    /// </summary>
    public string EventType { get; set; } = null!;
    
    public DateTime? NotificationSent { get; set; }

    public DateTime CreatedUtc { get; set; }
    public DateTime? UpdatedUtc { get; set; }
}
