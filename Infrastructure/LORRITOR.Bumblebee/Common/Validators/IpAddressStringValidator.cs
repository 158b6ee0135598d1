using System.Net;

namespace LORRITOR.Bumblebee.Common.Validators
{
    /// <summary>
    /// An IP address or host name of at most maxLength characters; null fails.
    /// </summary>
    public class IpAddressStringValidator : PropertyValidator
    {
        private readonly int _maxLength;

        public IpAddressStringValidator(int maxLength)
        {
            _maxLength = maxLength;
        }

        public override bool Validate(object value)
        {
            var text = value as string;
            return text != null && text.Length <= _maxLength
                && (IPAddress.TryParse(text, out _) || Uri.CheckHostName(text) != UriHostNameType.Unknown);
        }
    }
}
