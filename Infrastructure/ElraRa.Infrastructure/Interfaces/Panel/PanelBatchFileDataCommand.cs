/*
 * Command batch file data whose Attributes list starts empty rather than null, so items can be
 * added at once.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelBatchFileDataCommand : BasePanelBatchFileData, IPanelBatchFileDataCommand
    {
        public List<IPanelBatchFileDataAttribute> Attributes { get; set; } = new List<IPanelBatchFileDataAttribute>();
    }
}
