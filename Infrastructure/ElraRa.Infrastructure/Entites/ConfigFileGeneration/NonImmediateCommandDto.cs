/*
 * A command held for a panel account rather than run at once: its text and CRC, the wait for the
 * next periodic event, whether it was sent, and its creation time.
 */
namespace ElraRa.Infrastructure.Entites.ConfigFileGeneration;

public class NonImmediateCommandDto
{
    public int Id { get; set; }

    public string Account { get; set; }

    public string CommandText { get; set; }

    public string CommandCrc { get; set; }

    public int WaitTimeForNextPeriodicEvent { get; set; }

    public bool IsSent { get; set; }

    public string StrCommandHandleType { get; set; }

    public DateTime Created { get; set; }
}
