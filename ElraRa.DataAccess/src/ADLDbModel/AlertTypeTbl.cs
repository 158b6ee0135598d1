/*
 * Lookup row pairing iAlertTypeId with its sAlertType name.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class AlertTypeTbl
    {
        public int iAlertTypeId { get; set; }
        public string sAlertType { get; set; }
    }
}
