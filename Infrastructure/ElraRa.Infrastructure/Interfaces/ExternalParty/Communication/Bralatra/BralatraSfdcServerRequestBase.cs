namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    /// <summary>A request to the SFDC service: posted as JSON unless a request says otherwise.</summary>
    public abstract class BralatraSfdcServerRequestBase
    {
        public abstract BralatraSfdcServerRequestTypesEnum RequestType { get; }
        public virtual string Method => "POST";
        public virtual string ContentType => "application/json";
        public string Url { get; set; }
        public string Token { get; set; }
        public string Data { get; set; }

        public override string ToString() => $"{RequestType} {Method} {Url}";
    }
}
