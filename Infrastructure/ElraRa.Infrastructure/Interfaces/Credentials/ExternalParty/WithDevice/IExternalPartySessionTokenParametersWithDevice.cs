namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.WithDevice
{
    /// <summary>
    /// Adds no members to IExternalPartySessionTokenParameters and only gives device sign-in its
    /// own type.
    /// </summary>
    public interface IExternalPartySessionTokenParametersWithDevice : IExternalPartySessionTokenParameters
    {
    }
}
