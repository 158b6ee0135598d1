namespace ElraRa.Infrastructure.Interfaces.Users
{
    /// <summary>Stored security levels in ascending order; each value's first name is the one written, other spellings follow as aliases.</summary>
    public enum AdlUserRolesEnum
    {
        Administrator = 1,
        Admin = Administrator,
        CareGiver = 2,
        Careprovider = CareGiver,
        Caregiver = CareGiver,
        CaregiverUser = CareGiver,
        User = CareGiver,
        Resident = 3,
        ResidentUser = Resident,
        AdlResident = Resident,
        Guest,
        Customer,
        AccountUser,
        Hc,
        PlatformProvider,
        Tenant,
        VendorTech
    }
}
