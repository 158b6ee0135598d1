/*
 * Alarm dispatcher with separate calls for an alarm and a heartbeat, each taking an account and a
 * body.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public interface IAffiliatedRequestDispatcherAlarm : IAffiliatedRequestDispatcher
    {
        bool SendAlarm(string account, string bodyData);
        bool SendAlarmHb(string account, string bodyData);
    }
}
