/*
 * Returns the list of reasons an alert can be closed with.
 */
namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IEventCloseReasonFeedback
    {
        List<IAlertCloseReason> GetAlertCloseReason();
    }
}
