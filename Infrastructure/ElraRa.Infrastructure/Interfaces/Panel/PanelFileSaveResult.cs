/*
 * Plain implementation of IPanelFileSaveResult holding the file id and the existed flag.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelFileSaveResult : IPanelFileSaveResult
    {
        public bool IsFileExisted { get; set; }
        public int FileId { get; set; }
    }
}
