/*
 * The shared shape of an IxbeNex request: the HTTP method is POST unless overridden, each subclass
 * names its content type, and the caller sets Url and Data.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex
{
    public abstract class IxbeNexServerRequestBase
    {
        public virtual string Method => "POST";
        public abstract string ContentType { get; }
        public string Url { get; set; }
        public string Data { get; set; }
    }
}
