namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    /// <summary>The OAuth password grant: its values travel in the URL, the body stays empty.</summary>
    public class BralatraSfdcServerRequestOauth : BralatraSfdcServerRequestBase
    {
        public override BralatraSfdcServerRequestTypesEnum RequestType => BralatraSfdcServerRequestTypesEnum.Oauth;
        public override string ContentType => "application/x-www-form-urlencoded";
        public string GrantType { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
