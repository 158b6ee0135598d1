/*
 * Reads panel subscriber registrations, either for one panel by id or for all panels.
 */
namespace ElraRa.Infrastructure.Interfaces.EventUploader
{
    public interface IPanelCacheDataAccess
    {
        PanelSubscriberRegistration GetSinglePanelData(int cpId);
        IList<PanelSubscriberRegistration> GetAllPanelsData();
    }
}
