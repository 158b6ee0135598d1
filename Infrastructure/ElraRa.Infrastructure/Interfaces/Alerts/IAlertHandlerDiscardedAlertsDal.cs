/*
 * Stores a discarded alert for the given cpId, with server and panel times in local and UTC form,
 * its text and its raw message.
 */
namespace ElraRa.Infrastructure.Interfaces.Alerts;

public interface IAlertHandlerDiscardedAlertsDal
{
    void SaveDiscardedAlert(int cpId, DateTime serverDateTime, DateTime serverUtcDateTime, DateTime panelDateTime, DateTime panelUtcDateTime, string alertText, string rawMessage);
}
