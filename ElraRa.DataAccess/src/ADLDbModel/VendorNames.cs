/*
 * Entity holding a vendor's name in one language, linking VendorTbl and LanguageTable.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class VendorNames
{
    public int Id { get; set; }

    public int VendorId { get; set; }

    public int LanguageId { get; set; }

    public string VendorName { get; set; } = null!;

    public virtual LanguageTable Language { get; set; } = null!;

    public virtual VendorTbl VendorTbl { get; set; } = null!;
}
