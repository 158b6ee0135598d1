/*
 * Pairs a PanelCapabilities value with an enabled flag; they default to zero and false.
 */
namespace ElraRa.Infrastructure.Panels
{
    public class PanelCapability
    {
        public PanelCapabilities PanelCapabilityType { get; set; }
        public bool Enabled { get; set; }
    }
}
