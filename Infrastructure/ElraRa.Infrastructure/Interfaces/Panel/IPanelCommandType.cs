/*
 * Describes a panel command: id, guid, code, name, description, command code, the panel device
 * type version ranges it lists and its argument types.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelCommandType
    {
        int Id { get; set; }
        Guid Guid { get; set; }
        string Code { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        BatchFilePanelCommandCodesEnum CommandCode { get; set; }
        List<IPanelDeviceTypeVersionRanges> PanelVersions { get; set; }
        List<IPanelCommandArgumentType> Arguments { get; set; }
    }
}
