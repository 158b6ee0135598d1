/*
 * A status entry tagged with its job identifier, the form that SaveJobStateBulk accepts.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobStateItemWithId : ITimerJobStateItem
    {
        string JobIdentifier { get; set; }
    }
}
