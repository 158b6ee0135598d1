// Stands in for the Inetlab.SMPP package: the SMPP 3.4 PDUs BL.Smpp sends and reads.
using System.Text;
using Inetlab.SMPP.Common;

namespace Inetlab.SMPP.PDU
{
    public class SmppHeader
    {
        internal SmppHeader(CommandStatus status)
        {
            Status = status;
        }

        public CommandStatus Status { get; }
    }

    public class BindResp
    {
        internal BindResp(SmppHeader header)
        {
            Header = header;
        }

        public SmppHeader Header { get; }
    }

    public class SubmitSmResp
    {
        internal SubmitSmResp(SmppHeader header)
        {
            Header = header;
        }

        public SmppHeader Header { get; }
    }

    /// <summary>
    /// One submit_sm: no source address (the SMSC sets it), destination TON/NPI unknown, no delivery receipt.
    /// </summary>
    public class SubmitSm
    {
        private readonly string _destinationAddress;
        private readonly DataCodings _dataCoding;
        private readonly byte _esmClass;
        private readonly byte[] _shortMessage;

        /// <summary>
        /// The Inetlab.SMPP SubmitSm exposes settable fields such as the source address and
        /// registered delivery. This stub instead fixes its fields at construction and always
        /// encodes those others as empty or zero.
        /// </summary>
        internal SubmitSm(string destinationAddress, DataCodings dataCoding, byte esmClass, byte[] shortMessage)
        {
            _destinationAddress = destinationAddress;
            _dataCoding = dataCoding;
            _esmClass = esmClass;
            _shortMessage = shortMessage;
        }

        internal byte[] Encode()
        {
            var body = new List<byte>();
            AddCString(body, string.Empty);
            body.AddRange(new byte[] { 0, 0, 0, 0, 0 });
            AddCString(body, _destinationAddress);
            body.AddRange(new byte[] { _esmClass, 0, 0, 0, 0, 0, 0, (byte)_dataCoding, 0, (byte)_shortMessage.Length });
            body.AddRange(_shortMessage);
            return body.ToArray();
        }

        internal static void AddCString(List<byte> body, string value)
        {
            body.AddRange(Encoding.ASCII.GetBytes(value ?? string.Empty));
            body.Add(0);
        }
    }
}
