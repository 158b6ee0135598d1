/*
 * Turns each chunk of bytes that a TCP or SSL session receives into an acknowledgement reply.
 * OnReceived decodes the bytes as ASCII and passes the text to this helper's own EventsHandler,
 * which returns the ack text and may report a non-immediate command id. It then converts that ack
 * back to bytes through MessageParseHelper. Each session object creates its own helper, so the
 * EventsHandler belongs to one session, while the implementation flag and the task counter are
 * shared statics. The connect, disconnect, error and handshake callbacks that the sessions forward
 * are handled by the base class.
 */
using Services.Infrastructure.Tcp;
using System.Net.Sockets;
using System.Text;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Utilities;

namespace TcpListenerService
{
    public class ListenerTcpSessionHelper : TcpSessionHelperBase
    {
        /// <summary>
        /// Inverted from the UseNewServerImp setting, which defaults to true, so with no setting
        /// this is false. Being static, it is read once per process.
        /// </summary>
        private static readonly bool IsOldServerImp = !ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.UseNewServerImp, true);

        /// <summary>
        /// Resolved by the name under which TcpListenerServiceHandler.InitDataCounter registers its
        /// DataCounter during StartAsyncInternal. As a static field it is resolved once, when this
        /// class is first used, so that registration has to come first.
        /// </summary>
        private static readonly DataCounter MaxTasksCounter = IocManager.Instance.Resolve<DataCounter>(EnvironmentVariableTypesEnum.MaxNumberOfProcessingTasks.ToString());

        private EventsHandler eventsHandler = new EventsHandler();

        public ListenerTcpSessionHelper(bool isSsl, IConnectionTimeoutContainerHelper connectionTimeoutContainer) : base(isSsl, connectionTimeoutContainer)
        {
        }

        protected override Logger CreateLoggerInstance()
        {
            return new Logger(typeof(TcpListenerTcpSession), ElraRaLogicalUnit.TCPServiceListener);
        }

        public override List<byte> OnReceived(byte[] buffer, long offset, long size, Guid sessionId, out int? nonimmeidateCommandId)
        {
            nonimmeidateCommandId = null;
            var reactiveResponse = new List<byte>();
            string stringEventMessage = string.Empty;

            try
            {
                // Offset and size are cast to int, and any byte outside 7-bit ASCII decodes as
                // '?'.
                stringEventMessage = Encoding.ASCII.GetString(buffer, (int)offset, (int)size);

                // A fresh Guid is passed here rather than the session id; the session id appears
                // only in the error log below.
                string ackResponse = eventsHandler.HandleIncomingEvent(stringEventMessage, Guid.NewGuid(), IsSsl, out nonimmeidateCommandId);

                reactiveResponse.AddRange(MessageParseHelper.AckMessageToBytes(ackResponse));
            }
            catch (Exception ex)
            {
                // On failure the list is still empty, because AddRange is the last step of the
                // try, so the session sends an empty reply. The decoded text is logged, or an
                // empty string if decoding itself failed.
                Logger.Error(ex, nameof(OnReceived), sessionId, null, stringEventMessage, IsSsl);
                return reactiveResponse;
            }

            return reactiveResponse;
        }

        /// <summary>
        /// Ranks a message by the three-character code at index 64, the same position the EHCP
        /// patterns in MessageParseHelper check after the 4-character prefix and 60 characters.
        /// Blank text or text shorter than 68 characters gives 0. "UPR" or "AFD" gives 3, "IC0",
        /// "TZC" or "IT0" gives 1, and any other code gives 2; for example, a 70-character message
        /// with "TZC" at index 64 gets 1.
        /// </summary>
        private int GetPriorityForMessage(string msg)
        {
            int priority = 0;

            if (string.IsNullOrWhiteSpace(msg) || msg.Length < 68)
            {
                return priority;
            }

            switch (msg.Substring(64, 3))
            {
                case "UPR":
                case "AFD":
                    priority = 3;
                    break;
                case "IC0":
                case "TZC":
                case "IT0":
                    priority = 1;
                    break;
                default:
                    priority = 2;
                    break;
            }

            return priority;
        }

        /// <summary>
        /// When the old-implementation flag is set, isOmitted chooses the "Parser" publisher proxy
        /// and otherwise a second named proxy. With the new implementation it returns the "Parser"
        /// proxy whatever isOmitted is.
        /// </summary>
        private ServiceBroker.Infrastructure.Interfaces.IPaganiniPublisherProxy GetPublisher(bool isOmitted)
        {
            return IsOldServerImp ? (isOmitted ? ServiceBroker.Infrastructure.Cache.ServiceBrokerCache.Instance.GetPublisherProxy("Parser")
                                               : ServiceBroker.Infrastructure.Cache.ServiceBrokerCache.Instance.GetPublisherProxy("Maximus"))
            : ServiceBroker.Infrastructure.Cache.ServiceBrokerCache.Instance.GetPublisherProxy("Parser");
        }

        /// <summary>
        /// On Message logging to reflect the message we got in the OnReceived method.
        /// This method is usefully inheritable so the implementing class will be able to change the log of the message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="sessionId"></param>
        protected void LogProtocolMessage(string message, Guid sessionId, bool? ackOrNack)
        {
            // A null ackOrNack leaves the Is Ack part out of the log text; otherwise its value is
            // appended.
            if (ackOrNack == null)
            {
                Logger.EventsInfo(message, $"Sessionid: {sessionId.ToString()}. SSL={this.IsSsl}");
            }
            else
            {
                Logger.EventsInfo(message, $"Sessionid: {sessionId.ToString()}. SSL={this.IsSsl}. Is Ack={ackOrNack.Value}");
            }
        }
    }
}
