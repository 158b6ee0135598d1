/*
 * Vendor contract: ids, name, external id, police phone number, account statuses and vendor names,
 * plus ValidateBeforeSave for checks before storing.
 */
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.ServicePackages;

namespace ElraRa.Infrastructure.Interfaces.Vendors;


public interface IVendor
{
    int VendorId { get; set; }
    string VendorName { get; set; }
    string VendorExternalId { get; set; }
    string PolicePhoneNumber { get; set; }
    IAccountStatuses AccountStatuses { get; set; }
    IVendorNames VendorNames { get; set; }
    void ValidateBeforeSave();
}
