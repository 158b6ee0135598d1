/*
 * Entity for a vendor: name, logo, CMS and police phone numbers, time zone offset, service
 * provider link and email, signature, report email and external id, optionally under a customer.
 * Most of the type is navigation collections to per-vendor rows, such as accounts, service
 * packages, settings, localized names, time zones and group links.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class VendorTbl
{
    /// <summary>
    /// Key that VendorId points to on VendorNames, VendorSettings, VendorTimeZones,
    /// VendorAvailableAccounts and similar rows in this model.
    /// </summary>
    public int VendorId { get; set; }

    public string VendorName { get; set; } = null!;

    public string? VendorLogo { get; set; }

    public string? sCmsPhoneNum { get; set; }

    public string? sPolicePhoneNum { get; set; }

    /// <summary>
    /// A nullable single offset, kept apart from the VendorTimeZones collection, which lists time
    /// zone ids with an IsDefault flag.
    /// </summary>
    public int? TimeZoneOffset { get; set; }

    public string? ServiceProviderLink { get; set; }

    public string? ServiceProviderEmail { get; set; }

    public string? Signature { get; set; }

    public string? DailyCaregiverReportAdminEmail { get; set; }

    public string? VendorExternalId { get; set; }

    /// <summary>
    /// When this is null, the vendor belongs to no customer and Customer stays null.
    /// </summary>
    public int? CustomerId { get; set; }

    public virtual Customers? Customer { get; set; }

    /// <summary>
    /// Each collection below starts as an empty HashSet, so code can add to a new vendor's
    /// collections without a null check.
    /// </summary>
    public virtual ICollection<AccountHistory> AccountHistory { get; set; } = new HashSet<AccountHistory>();

    public virtual ICollection<AccountStatusTypes> AccountStatusTypes { get; set; } = new HashSet<AccountStatusTypes>();

    public virtual ICollection<Accounts> Accounts { get; set; } = new HashSet<Accounts>();

    public virtual ICollection<AlertPreferencesDefaults> AlertPreferencesDefaults { get; set; } = new HashSet<AlertPreferencesDefaults>();

    public virtual ICollection<EupVendorsSubscribers> EupVendorsSubscribers { get; set; } = new HashSet<EupVendorsSubscribers>();

    public virtual ICollection<EventGroups> EventGroups { get; set; } = new HashSet<EventGroups>();

    public virtual ICollection<RegistrationByPhoneNumbers> RegistrationByPhoneNumbers { get; set; } = new HashSet<RegistrationByPhoneNumbers>();

    public virtual ICollection<ResourceLocalizedValues> ResourceLocalizedValues { get; set; } = new HashSet<ResourceLocalizedValues>();

    public virtual ICollection<RuleAccountPeriodsDefaults> RuleAccountPeriodsDefaults { get; set; } = new HashSet<RuleAccountPeriodsDefaults>();

    public virtual ICollection<RuleAccountRulesDefaults> RuleAccountRulesDefaults { get; set; } = new HashSet<RuleAccountRulesDefaults>();

    public virtual ICollection<ServicePackages> ServicePackages { get; set; } = new HashSet<ServicePackages>();

    public virtual ICollection<VendorAvailableAccounts> VendorAvailableAccounts { get; set; } = new HashSet<VendorAvailableAccounts>();

    public virtual ICollection<VendorNames> VendorNames { get; set; } = new HashSet<VendorNames>();

    public virtual ICollection<VendorRegistrationApplianceRanges> VendorRegistrationApplianceRanges { get; set; } = new HashSet<VendorRegistrationApplianceRanges>();

    public virtual ICollection<VendorSettings> VendorSettings { get; set; } = new HashSet<VendorSettings>();

    public virtual ICollection<VendorTimeZones> VendorTimeZones { get; set; } = new HashSet<VendorTimeZones>();

    /// <summary>
    /// Vendors join groups through these link rows, not through a direct VendorGroups collection.
    /// </summary>
    public virtual ICollection<VendorVendorGroups> VendorVendorGroups { get; set; } = new HashSet<VendorVendorGroups>();
}
