/*
 * One default security zone row: its database id, optional device group and related row id,
 * ActivityDevcieID, functionality and group text, and a ClearPossibleFall flag.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DefaultSecurityZone : IDefaultSecurityZone
    {
        public int DbRowId { get; set; }
        public int? AssociatedDeviceGroup { get; set; }
        public int? RelatedDbRowId { get; set; }
        public string ActivityDevcieID { get; set; }
        public string Functionality { get; set; }
        public string Group { get; set; }
        public bool ClearPossibleFall { get; set; }
    }
}
