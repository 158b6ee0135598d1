/*
 * A panel's Major.Minor.Micro version, with an optional memory-map number.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public interface IPanelInformationRecordPanelVersion
    {
        int Major { get; set; }
        int Minor { get; set; }
        int Micro { get; set; }
        int? MemoryMap { get; set; }
    }
}
