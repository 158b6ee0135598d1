/*
 * Plain implementation of IPanelCommandType. PanelVersions and Arguments have no initialiser, so
 * they stay null until assigned and callers must set them before use.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelCommandType : IPanelCommandType
    {
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public BatchFilePanelCommandCodesEnum CommandCode { get; set; }
        public List<IPanelDeviceTypeVersionRanges> PanelVersions { get; set; }
        public List<IPanelCommandArgumentType> Arguments { get; set; }
    }
}
