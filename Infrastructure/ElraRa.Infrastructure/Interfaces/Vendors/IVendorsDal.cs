namespace ElraRa.Infrastructure.Interfaces.Vendors;

public interface IVendorsDal
{
    bool IsVendorExist(int vendorId);
    int GetVendorIdByUserId(int userId);
    int GetVendorIdByPanelId(int panelId);
    int GetVendorIdByAccountId(string accountId);
    IVendor GetVendor(string account);
    IVendor GetVendor(int vendorId, bool throwOnException = true);
    IVendorSettings GetVendorSettings(int? vendorId);
    IVendorSettings GetVendorSettingsByAccountNumber(string accountNumber);
}
