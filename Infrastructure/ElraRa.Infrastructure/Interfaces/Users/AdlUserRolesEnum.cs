namespace ElraRa.Infrastructure.Interfaces.Users
{
    /// <summary>Stored security levels 1, 2, 3; other spellings of those roles share their value.</summary>
    public enum AdlUserRolesEnum
    {
        Administrator = 1,
        Careprovider = 2,
        Resident = 3,
        Caregiver = Careprovider,
        CareGiver = Careprovider,
        CaregiverUser = Careprovider,
        Admin = Administrator,
        User = Careprovider,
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
