/*
 * Default settings for a security zone row: database row ids, an optional device group, an
 * activity device id, functionality, group and a clear-possible-fall flag.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDefaultSecurityZone
    {
        int DbRowId { get; set; }
        int? AssociatedDeviceGroup { get; set; }
        int? RelatedDbRowId { get; set; }
        string ActivityDevcieID { get; set; }
        string Functionality { get; set; }
        string Group { get; set; }
        bool ClearPossibleFall { get; set; }
    }
}
