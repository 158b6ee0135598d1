/*
 * Push notification feedback job parameters: an application id and the push types to cover, plus
 * the shared panel bulk size.
 */
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Interfaces.Timer.PushNotification
{
    public interface ITimerJobPushNotificationFeedbackParameters : ITimerJobParameters, IPanleBulkSizeJobParameter
    {
        string ApplicationId { get; }

        List<PushTypes> PushTypes { get; }
    }
}
