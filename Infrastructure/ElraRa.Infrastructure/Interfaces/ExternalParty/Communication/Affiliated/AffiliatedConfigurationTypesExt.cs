namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;

public static class AffiliatedConfigurationTypesExt
{
    /// <summary>The member named by the text (case ignored), or null when none matches.</summary>
    public static AffiliatedConfigurationTypes? ParseFromString(string value)
    {
        return Enum.TryParse(value, true, out AffiliatedConfigurationTypes type) && Enum.IsDefined(type) ? type : null;
    }
}
