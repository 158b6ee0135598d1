/*
 * Vendor data access: finds a vendor id from a user, panel or account, loads vendors with their
 * settings or EULA record, and saves both.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public interface IVendorsDal
{
    bool IsVendorExist(int vendorId);
    int GetVendorIdByUserId(int userId);
    int GetVendorIdByPanelId(int panelId);
    int GetVendorIdByAccountId(string accountId);
    IVendor GetVendor(string account);
    /// <summary>
    /// throwOnException defaults to true, so a caller that wants to handle the outcome itself must
    /// pass false.
    /// </summary>
    IVendor GetVendor(int vendorId, bool throwOnException = true);
    IVendorSettings GetVendorSettings(int? vendorId);
    IVendorSettings GetVendorSettingsByAccountNumber(string accountNumber);
    int[] GetVendorsForAdmin(int userId);
    IVendor GetVendorByExternalId(string vendorExternalId);
    IVendorSettings GetVendorSettingsByUserId(int userId);
    IVendorEulaRecord GetVendorEula(int? vendorId);
    IVendor AddOrUpdateVendor(IVendor vendor);
    void AddOrUpdateVendorSettings(IVendorSettings vendorSettings, int vendorId);
    string GetPolicePhoneNumber(int vendorId);
}
