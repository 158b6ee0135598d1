/*
 * Plain implementation of IPanelDeviceTypeVersionRanges; the minimal and maximal versions are kept
 * as strings just as given.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelDeviceTypeVersionRanges : IPanelDeviceTypeVersionRanges
    {
        public int Id { get; set; }
        public string MinimalVersion { get; set; }
        public string MaximalVersion { get; set; }
        public PanelDeviceTypes PanelDevice { get; set; }
    }
}
