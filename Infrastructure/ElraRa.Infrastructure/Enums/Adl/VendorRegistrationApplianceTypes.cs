/*
 * Empty appliance type enum, passed to IAccountsDataAccess.CheckDeviceSerialNumberInRange.
 */
namespace ElraRa.Infrastructure.Enums.Adl
{
    public enum VendorRegistrationApplianceTypes
    {
    }
}
