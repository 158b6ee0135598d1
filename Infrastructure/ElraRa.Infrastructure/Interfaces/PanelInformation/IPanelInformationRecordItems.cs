/*
 * The items of a panel information record, which can be enumerated, plus the devices to update and
 * the devices to delete.
 */
using ElraRa.Infrastructure.Interfaces.Device;

namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public interface IPanelInformationRecordItems : IEnumerable<IPanelInformationRecordItem>
    {
        IEnumerable<IDeviceAdl> ToUpdate { get; }
        IEnumerable<IDeviceAdl> ToDelete { get; }
    }
}
