/*
 * Vendor holds a vendor's contact details, time zone offset, signature, external id and linked
 * account-status and vendor-name objects. The constructor creates its own AccountStatuses,
 * resolves IVendorNames from the IoC container, and sets VendorId to -1 so the vendor reads as
 * new. ValidateBeforeSave runs the container's IVendorAddOrUpdateValidatior instances, then the
 * account statuses' own check. ToString gives a short multi-line summary.
 */
using BL.Maintenance.ADLAccounts;
using System.ComponentModel.DataAnnotations;
using System.Text;
using LORRITOR.TimeZone;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages;

public class Vendor : IVendor
{
	private int _vendorId;
	public int VendorId
	{
		get { return _vendorId; }
		set { _vendorId = value; }
	}

	private string _vendorName;
	public string VendorName
	{
		get { return _vendorName; }
		set { _vendorName = value; }
	}

	private string _vendorLogo;
	public string VendorLogo
	{
		get { return _vendorLogo; }
		set { _vendorLogo = value; }
	}

	private string _phoneNumber;
	public string PhoneNumber
	{
		get { return _phoneNumber; }
		set { _phoneNumber = value; }
	}

	private string? _policePhoneNumber;
	public string? PolicePhoneNumber
	{
		get { return _policePhoneNumber; }
		set { _policePhoneNumber = value; }
	}

	private int? _timeZoneOffset;
	public int? TimeZoneOffset
	{
		get { return _timeZoneOffset; }
		set { _timeZoneOffset = value; }
	}

	private string? _serviceProviderLink;
	public string? ServiceProviderLink
	{
		get { return _serviceProviderLink; }
		set { _serviceProviderLink = value; }
	}

	private string? _serviceProviderEmail;
	public string? ServiceProviderEmail
	{
		get { return _serviceProviderEmail; }
		set { _serviceProviderEmail = value; }
	}

	private string _signature;
	public string Signature
	{
		get { return _signature; }
		set { _signature = value; }
	}

	private string? _dailyCaregiverReportAdminEmail;
	public string? DailyCaregiverReportAdminEmail
	{
		get { return _dailyCaregiverReportAdminEmail; }
		set { _dailyCaregiverReportAdminEmail = value; }
	}

	private IAccountStatuses _accountStatuses;
	public IAccountStatuses AccountStatuses
	{
		get { return _accountStatuses; }
		set { _accountStatuses = value; }
	}

	private IVendorNames _vendorNames;
	public IVendorNames VendorNames
	{
		get { return _vendorNames; }
		set { _vendorNames = value; }
	}

	private string _vendorExternalId;
	public string VendorExternalId
	{
		get { return _vendorExternalId; }
		set { _vendorExternalId = value; }
	}

	/// <summary>
	/// IVendorNames is resolved on each construction, so the IoC container must be set up before
	/// any Vendor is built.
	/// </summary>
	public Vendor()
	{
		AccountStatuses = new AccountStatuses();
        VendorNames = IocManager.Instance.Resolve<IVendorNames>();
		// -1 marks an unsaved vendor; IsNew tests for any negative id.
		VendorId = -1;
	}

	/// <summary>
	/// Lists only id, name, offset and external id, one per line; a null TimeZoneOffset prints
	/// nothing after its colon.
	/// </summary>
	public override string ToString()
	{
		var sb = new StringBuilder();
		sb.AppendLine($"VendorId:{VendorId}");
		sb.AppendLine($"VendorName:{VendorName}");
		sb.AppendLine($"TimeZoneOffset:{TimeZoneOffset}");
		sb.AppendLine($"VendorExternalId:{VendorExternalId}");

		return sb.ToString();
	}

	/// <summary>
	/// With VendorId -1 this is true; once an id such as 0 or 42 is assigned it is false.
	/// </summary>
	public bool IsNew
	{
		get { return VendorId < 0; }
	}

	/// <summary>
	/// Returns nothing, so each validator and AccountStatuses must report a failure themselves; the
	/// vendor-level validators run first, in the order the container returns them.
	/// </summary>
	public void ValidateBeforeSave()
	{
		foreach (var validatior in IocManager.Instance.ResolveAll<IVendorAddOrUpdateValidatior>())
		{
			validatior.Validate(this);
		}

		AccountStatuses.ValidateBeforeSave();
	}
}
