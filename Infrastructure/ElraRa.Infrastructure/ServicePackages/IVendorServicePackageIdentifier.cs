/*
 * Identifies a service package by vendor id and package code together.
 */
namespace ElraRa.Infrastructure.ServicePackages;

public interface IVendorServicePackageIdentifier
{
    int VendorId { get; set; }
    string PackageCode { get; set; }
}
