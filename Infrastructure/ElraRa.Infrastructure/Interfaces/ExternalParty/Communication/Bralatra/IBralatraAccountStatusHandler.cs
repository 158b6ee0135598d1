/*
 * An empty contract for a Bralatra account status handler that declares no members.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public interface IBralatraAccountStatusHandler
    {
    }
}
