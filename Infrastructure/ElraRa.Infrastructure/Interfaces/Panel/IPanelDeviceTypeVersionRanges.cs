/*
 * A minimal-to-maximal version range, held as strings, for one panel device type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelDeviceTypeVersionRanges
    {
        int Id { get; set; }
        string MinimalVersion { get; set; }
        string MaximalVersion { get; set; }
        PanelDeviceTypes PanelDevice { get; set; }
    }
}
