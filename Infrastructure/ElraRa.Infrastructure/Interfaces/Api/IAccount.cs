/*
 * Contract for an account record: identity, account numbers, vendor, status, service package,
 * pets, notes, an active-service flag and compliance-notification settings, whose hours and
 * enabled flag are nullable.
 */
namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAccount
    {
        int Id { get; set; }
        string AccountNumber { get; set; }
        int VendorId { get; set; }
        IAccountStatus Status { get; set; }
        int ServicePackageId { get; set; }
        bool HasPets { get; set; }
        string Notes { get; set; }
        string ServiceProviderAccountNumber { get; set; }
        bool EnableActiveService { get; set; }
        int? ComplianceNotificationInHours { get; set; }
        bool? ComplianceNotificationEnabled { get; set; }
    }
}
