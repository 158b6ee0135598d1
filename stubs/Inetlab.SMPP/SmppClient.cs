// Stands in for the Inetlab.SMPP package: an SMPP 3.4 client (ESME) over a TCP socket, only the members BL.Smpp uses.
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Net.Sockets;
using Inetlab.SMPP.Common;
using Inetlab.SMPP.PDU;

namespace Inetlab.SMPP
{
    /// <summary>
    /// Connects, binds as transmitter, submits and unbinds; answers enquire_link and unbind from the SMSC.
    /// With ConnectionRecovery a lost bound link is connected and bound again after ConnectionRecoveryDelay.
    /// </summary>
    public class SmppClient : IDisposable
    {
        private const uint ResponseBit = 0x80000000, BindTransmitterId = 0x02, SubmitSmId = 0x04, UnbindId = 0x06, EnquireLinkId = 0x15;
        private static readonly TimeSpan ResponseTimeout = TimeSpan.FromSeconds(30);
        private readonly ConcurrentDictionary<uint, TaskCompletionSource<(SmppHeader Header, byte[] Body)>> _pending = new();
        private readonly object _writeLock = new object();
        private TcpClient _tcpClient;
        private NetworkStream _stream;
        private string _hostName, _systemId, _password;
        private int _port, _sequence, _reference;
        private volatile bool _closing;

        public ConnectionStatus Status { get; private set; } = ConnectionStatus.Closed;

        /// <summary>
        /// The Inetlab.SMPP client can send enquire_link on its own at a set interval. This stub
        /// never sends one and only answers those that come from the SMSC.
        /// </summary>
        public bool ConnectionRecovery { get; set; }

        public TimeSpan ConnectionRecoveryDelay { get; set; }

        public event Action<object, BindResp> evRecoverySucceeded;

        public event Action<object> evDisconnected;

        public Task<bool> ConnectAsync(string hostName, int port)
        {
            _hostName = hostName;
            _port = port;
            _closing = false;
            return OpenAsync();
        }

        public async Task<BindResp> BindAsync(string systemId, string password, ConnectionMode mode)
        {
            // The Inetlab.SMPP client can also bind as receiver or transceiver. This stub accepts
            // only transmitter mode and throws NotSupportedException for any other.
            if (mode != ConnectionMode.Transmitter)
                throw new NotSupportedException($"Bind mode {mode}");
            _systemId = systemId;
            _password = password;
            var body = new List<byte>();
            SubmitSm.AddCString(body, systemId);
            SubmitSm.AddCString(body, password);
            SubmitSm.AddCString(body, string.Empty);
            body.AddRange(new byte[] { 0x34, 0, 0, 0 });
            var response = await RequestAsync(BindTransmitterId, body.ToArray()).ConfigureAwait(false);
            if (response.Header.Status == CommandStatus.ESME_ROK)
                Status = ConnectionStatus.Bound;
            return new BindResp(response.Header);
        }

        public async Task<IEnumerable<SubmitSmResp>> SubmitAsync(IEnumerable<SubmitSm> messages)
        {
            var responses = new List<SubmitSmResp>();
            foreach (var message in messages)
                responses.Add(new SubmitSmResp((await RequestAsync(SubmitSmId, message.Encode()).ConfigureAwait(false)).Header));
            return responses;
        }

        public async Task DisconnectAsync()
        {
            _closing = true;
            try
            {
                await RequestAsync(UnbindId, Array.Empty<byte>()).ConfigureAwait(false);
            }
            finally
            {
                Close();
            }
        }

        public void Dispose()
        {
            _closing = true;
            Close();
        }

        internal byte NextReference() => (byte)Interlocked.Increment(ref _reference);

        private async Task<bool> OpenAsync()
        {
            var tcpClient = new TcpClient();
            try
            {
                await tcpClient.ConnectAsync(_hostName, _port).ConfigureAwait(false);
            }
            catch (SocketException)
            {
                tcpClient.Dispose();
                return false;
            }
            _stream = tcpClient.GetStream();
            _tcpClient = tcpClient;
            Status = ConnectionStatus.Open;
            _ = Task.Run(() => ReadAsync(tcpClient));
            return true;
        }

        private async Task<(SmppHeader Header, byte[] Body)> RequestAsync(uint commandId, byte[] body)
        {
            var sequence = (uint)Interlocked.Increment(ref _sequence);
            var pending = new TaskCompletionSource<(SmppHeader, byte[])>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pending[sequence] = pending;
            try
            {
                Write(commandId, 0, sequence, body);
                return await pending.Task.WaitAsync(ResponseTimeout).ConfigureAwait(false);
            }
            finally
            {
                _pending.TryRemove(sequence, out _);
            }
        }

        private void Write(uint commandId, uint status, uint sequence, byte[] body)
        {
            var pdu = new byte[16 + body.Length];
            BinaryPrimitives.WriteUInt32BigEndian(pdu, (uint)pdu.Length);
            BinaryPrimitives.WriteUInt32BigEndian(pdu.AsSpan(4), commandId);
            BinaryPrimitives.WriteUInt32BigEndian(pdu.AsSpan(8), status);
            BinaryPrimitives.WriteUInt32BigEndian(pdu.AsSpan(12), sequence);
            body.CopyTo(pdu, 16);
            var stream = _stream ?? throw new IOException("The SMPP connection is closed.");
            lock (_writeLock)
            {
                stream.Write(pdu);
            }
        }

        private async Task ReadAsync(TcpClient tcpClient)
        {
            var stream = tcpClient.GetStream();
            var header = new byte[16];
            try
            {
                while (await stream.ReadAtLeastAsync(header, 16, false).ConfigureAwait(false) == 16)
                {
                    var length = BinaryPrimitives.ReadUInt32BigEndian(header);
                    var commandId = BinaryPrimitives.ReadUInt32BigEndian(header.AsSpan(4));
                    var sequence = BinaryPrimitives.ReadUInt32BigEndian(header.AsSpan(12));
                    if (length < 16 || length > 0x10000)
                        throw new InvalidDataException($"SMPP command length {length}");
                    var body = new byte[length - 16];
                    await stream.ReadExactlyAsync(body).ConfigureAwait(false);
                    if ((commandId & ResponseBit) != 0)
                    {
                        if (_pending.TryGetValue(sequence, out var pending))
                            pending.TrySetResult((new SmppHeader((CommandStatus)BinaryPrimitives.ReadUInt32BigEndian(header.AsSpan(8))), body));
                        continue;
                    }
                    // generic_nack for any other request than enquire_link and unbind (a transmitter takes no deliveries)
                    Write(commandId is EnquireLinkId or UnbindId ? commandId | ResponseBit : ResponseBit,
                        commandId is EnquireLinkId or UnbindId ? 0 : (uint)CommandStatus.ESME_RINVCMDID, sequence, Array.Empty<byte>());
                    if (commandId == UnbindId)
                        break;
                }
            }
            finally
            {
                OnConnectionLost(tcpClient);
            }
        }

        private void OnConnectionLost(TcpClient tcpClient)
        {
            if (tcpClient != _tcpClient)
                return;
            var wasBound = Status == ConnectionStatus.Bound;
            Close();
            if (_closing)
                return;
            evDisconnected?.Invoke(this);
            if (ConnectionRecovery && wasBound)
                _ = Task.Run(RecoverAsync);
        }

        private async Task RecoverAsync()
        {
            while (!_closing)
            {
                await Task.Delay(ConnectionRecoveryDelay).ConfigureAwait(false);
                if (_closing || !await OpenAsync().ConfigureAwait(false))
                    continue;
                BindResp bindResp = null;
                try
                {
                    bindResp = await BindAsync(_systemId, _password, ConnectionMode.Transmitter).ConfigureAwait(false);
                }
                catch (Exception ex) when (ex is IOException or TimeoutException)
                {
                    Close();
                }
                if (bindResp?.Header.Status == CommandStatus.ESME_ROK)
                {
                    evRecoverySucceeded?.Invoke(this, bindResp);
                    return;
                }
                Close();
            }
        }

        private void Close()
        {
            Status = ConnectionStatus.Closed;
            _stream = null;
            Interlocked.Exchange(ref _tcpClient, null)?.Dispose();
            foreach (var pending in _pending.Values)
                pending.TrySetException(new IOException("The SMPP connection is closed."));
        }
    }
}
