/*
 * Shared shape of every affiliated request. Each subclass fixes RequestType, while the account,
 * client id, endpoint, method, content type, body, authorization and extra headers are set per
 * call.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public abstract class AffiliatedRequestBase
    {
        public abstract AffiliatedRequestTypesEnum RequestType { get; }
        public string Account { get; set; }
        public string ClientId { get; set; }
        public string Url { get; set; }
        public string Method { get; set; }
        public string ContentType { get; set; }
        public string Data { get; set; }
        public string Authorization { get; set; }
        /// <summary>
        /// Getter-only and created empty, so headers are added to it and it is never null.
        /// </summary>
        public Dictionary<string, string> HeaderValues { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Leaves out Data, Authorization and the headers, so logging this text does not include
        /// them.
        /// </summary>
        public override string ToString() => $"{RequestType} {Method} {Url} account {Account}";
    }
}
