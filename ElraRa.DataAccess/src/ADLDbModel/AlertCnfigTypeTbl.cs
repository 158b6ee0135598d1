/*
 * Lookup row pairing CnfigTypeId with its CnfigType text.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class AlertCnfigTypeTbl
    {
        public int CnfigTypeId { get; set; }
        public string CnfigType { get; set; } = null!;
    }
}
