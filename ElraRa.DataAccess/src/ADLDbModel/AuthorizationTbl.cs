/*
 * Row linking ShrInfId and FieldId with a bEn value; every column except AuthorizationId is
 * nullable.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class AuthorizationTbl
    {
        public int AuthorizationId { get; set; }
        public int? ShrInfId { get; set; }
        public int? FieldId { get; set; }
        public int? bEn { get; set; }
    }
}
