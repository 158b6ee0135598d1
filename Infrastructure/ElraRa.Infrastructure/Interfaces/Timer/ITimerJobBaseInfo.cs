/*
 * Minimal job entry as listed for running: a class identifier string and the job's name.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobBaseInfo
    {
        string ClassIdentifier { get; set; }

        string Name { get; set; }
    }
}
