/*
 * Phone number registration for a vendor, holding a PIN code with its UTC issue time, a retry
 * count, a used flag and create and update times.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class RegistrationByPhoneNumbers
{
    public int Id{ get; set; }
    public int VendorId{ get; set; }
    public string PhoneNumber{ get; set; }
    public string PinCode{ get; set; }
    public DateTime PinCodeIssueTimeUtc{ get; set; }
    public int Retry{ get; set; }
    public bool IsUsed{ get; set; }
    public DateTime CreatedUtc{ get; set; }
    public DateTime UpdatedUtc{ get; set; }

    /// <summary>
    /// The null! initializer assigns null and silences the nullable warning, so Vendor stays null
    /// until it is loaded or set.
    /// </summary>
    public virtual VendorTbl Vendor { get; set; } = null!;
}
