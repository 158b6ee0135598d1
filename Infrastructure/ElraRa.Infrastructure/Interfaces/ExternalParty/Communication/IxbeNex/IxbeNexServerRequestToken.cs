namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex
{
    /// <summary>The OAuth code exchange: the form body is built from the configured template.</summary>
    public class IxbeNexServerRequestToken : IxbeNexServerRequestBase
    {
        public override string ContentType => "application/x-www-form-urlencoded";
    }
}
