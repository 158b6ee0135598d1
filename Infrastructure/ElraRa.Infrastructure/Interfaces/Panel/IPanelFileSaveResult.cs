/*
 * Outcome of saving a panel file: its id and whether the file already existed.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelFileSaveResult
    {
        bool IsFileExisted { get; set; }
        int FileId { get; set; }
    }
}
