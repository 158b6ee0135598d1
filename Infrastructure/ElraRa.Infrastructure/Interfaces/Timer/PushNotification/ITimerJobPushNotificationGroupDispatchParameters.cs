/*
 * Group dispatch job parameters, member for member the same as the feedback job's: an application
 * id, a push type list and the panel bulk size.
 */
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Interfaces.Timer.PushNotification
{
    public interface ITimerJobPushNotificationGroupDispatchParameters : ITimerJobParameters, IPanleBulkSizeJobParameter
    {
        string ApplicationId { get; }

        List<PushTypes> PushTypes { get; }
    }
}
