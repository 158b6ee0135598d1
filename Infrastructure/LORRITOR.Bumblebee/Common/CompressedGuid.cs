namespace LORRITOR.Bumblebee.Common
{
    /// <summary>
    /// A Guid written as 22 URL-safe base64 characters.
    /// </summary>
    public class CompressedGuid
    {
        private readonly Guid _guid;

        public CompressedGuid(Guid guid)
        {
            _guid = guid;
        }

        public Guid Guid
        {
            get { return _guid; }
        }

        public CompressedGuid(string text)
        {
            _guid = new Guid(System.Convert.FromBase64String(text.Replace('_', '/').Replace('-', '+') + "=="));
        }

        public override string ToString()
        {
            return System.Convert.ToBase64String(_guid.ToByteArray()).Substring(0, 22).Replace('/', '_').Replace('+', '-');
        }
    }
}
