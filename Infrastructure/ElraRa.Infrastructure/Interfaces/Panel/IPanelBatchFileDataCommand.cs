/*
 * Batch file data that carries a list of command argument attributes.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelBatchFileDataCommand : IBasePanelBatchFileData
    {
        List<IPanelBatchFileDataAttribute> Attributes { get; set; }
    }
}
