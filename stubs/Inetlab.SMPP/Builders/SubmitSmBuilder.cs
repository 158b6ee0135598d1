// Stands in for the Inetlab.SMPP package: builds the submit_sm PDUs of one text.
using System.Text;
using Inetlab.SMPP.Common;
using Inetlab.SMPP.PDU;

namespace Inetlab.SMPP.Builders
{
    /// <summary>
    /// Latin-1 text goes as data_coding 3, any other as UCS-2 (8); a text over 140 bytes is split into
    /// parts of 134 bytes, each with a concatenation header (esm_class UDHI) that carries the client's next reference.
    /// </summary>
    public class SubmitSmBuilder
    {
        private const int MaxLength = 140, PartLength = 134;
        private string _to;
        private string _text;

        public SubmitSmBuilder To(string address)
        {
            _to = address;
            return this;
        }

        public SubmitSmBuilder Text(string text)
        {
            _text = text ?? string.Empty;
            return this;
        }

        public IEnumerable<SubmitSm> Create(SmppClient client)
        {
            var latin1 = _text.All(c => c <= 0xFF);
            var coding = latin1 ? DataCodings.Latin1 : DataCodings.UCS2;
            var data = (latin1 ? Encoding.Latin1 : Encoding.BigEndianUnicode).GetBytes(_text);
            if (data.Length <= MaxLength)
                return new List<SubmitSm> { new SubmitSm(_to, coding, 0, data) };
            var parts = data.Chunk(PartLength).ToList();
            if (parts.Count > 255)
                throw new ArgumentException("The text is too long for one concatenated message.");
            var reference = client.NextReference();
            return parts.Select((part, i) => new SubmitSm(_to, coding, 0x40,
                new byte[] { 5, 0, 3, reference, (byte)parts.Count, (byte)(i + 1) }.Concat(part).ToArray())).ToList();
        }
    }
}
