/*
 * Entity of four integer columns, three of them nullable, with no navigation properties.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UserTypeExtndTbl
{
    public int UserExtendedId { get; set; }

    public int? RecordGroupId { get; set; }

    public int? UserTypeId { get; set; }

    public int? FieldTypeId { get; set; }
}
