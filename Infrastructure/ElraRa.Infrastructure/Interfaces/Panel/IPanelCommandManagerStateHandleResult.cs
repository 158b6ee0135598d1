/*
 * Enumerable set of per-panel results from handling a command manager state.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelCommandManagerStateHandleResult : IEnumerable<IPanelCommandManagerStateHandleResultItem>
    {
    }
}
