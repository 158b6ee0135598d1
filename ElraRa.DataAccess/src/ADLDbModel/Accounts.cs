/*
 * Entity for an account owned by a vendor, with a service package, an integer status and
 * collections of its states, users, package settings and notification preferences.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel;

public class Accounts
{
    public int Id { get; set; }

    public string AccountNumber { get; set; }

    public int VendorId { get; set; }

    public int Status { get; set; }

    public int ServicePackageId { get; set; }

    public bool HasPets { get; set; }

    public string Notes { get; set; }

    public string ServiceProviderAccountNumber { get; set; }

    public DateTime CreatedUtc { get; set; }

    public DateTime UpdatedUtc { get; set; }

    /// <summary>
    /// Both compliance fields are nullable, so an unset value can be told apart from zero hours or
    /// false.
    /// </summary>
    public int? ComplianceNotificationInHours { get; set; }

    public bool? ComplianceNotificationEnabled { get; set; }

    public virtual ServicePackages ServicePackage { get; set; }

    public virtual AccountStatusTypes AccountStatusType { get; set; }

    public virtual VendorTbl Vendor { get; set; }

    /// <summary>
    /// Every collection starts as an empty HashSet, so a newly built account can take children
    /// without a null check.
    /// </summary>
    public virtual ICollection<AccountStates> AccountStates { get; set; } = new HashSet<AccountStates>();

    public virtual ICollection<AccountUsers> AccountUsers { get; set; } = new HashSet<AccountUsers>();

    public virtual ICollection<ServicePackageSettings> ServicePackageSettings { get; set; } = new HashSet<ServicePackageSettings>();

    public virtual ICollection<UserNotificationPreferences> UserNotificationPreferences { get; set; } = new HashSet<UserNotificationPreferences>();
}
