/*
 * Holds one SMPP client connection for sending text messages. Init connects it and binds it as a
 * transmitter, using settings read lazily from smppconfig.json in the service root. Send then
 * submits messages through that bound client, and StopAndDispose disconnects the client if it is
 * still open and then releases it. The client field is shared state that a lock guards during
 * setup and teardown. Send reads the field without locking and needs Init to have succeeded first.
 * When connection recovery is configured, recovery and disconnect events are subscribed, and
 * Dispose unsubscribes them before disposing the client.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Collections.Concurrent;
using Inetlab.SMPP;
using Inetlab.SMPP.Builders;
using Inetlab.SMPP.Common;
using Inetlab.SMPP.PDU;
using ElraRa.Infrastructure.AOP;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Sms;
using ElraRa.Infrastructure.Utilities.Service;


namespace BL.Smpp {
    public class SmppSmsSender : ISmppSmsSender, IDisposable {
        private readonly Logger _logger = new Logger(typeof(SmppSmsSender), ElraRaLogicalUnit.CommonServices);
        private readonly object _locker = new object();
        private SmppSmsSenderConfiguration _configuration;
        private SmppClient _smppClient;

        /// <summary>
        /// The configuration is loaded on the first read and then cached. If loading throws, the
        /// field stays null and the next read tries again.
        /// </summary>
        public SmppSmsSenderConfiguration Configuration =>
            _configuration ?? (_configuration = GetConfiguration());

        [FullMethodLoggingAspect]
        public bool Send(string phoneNumber, string message)
        {
            bool result = false;

            // The builder turns the text into a list of submit PDUs for the client. If Init has
            // not run, _smppClient is null here. SubmitAsync(...).Result blocks the caller until
            // all responses arrive.
            var smssList = SMS.ForSubmit()
                 .To(phoneNumber)
                 .Text(message).Create(_smppClient).ToList();
            // Returns true only when every submitted part came back with ESME_ROK.
            result = _smppClient.SubmitAsync(smssList).Result.ToList().Select(o => o.Header.Status)
                   .Count(o => o != CommandStatus.ESME_ROK) == 0;

            return result;
        }

        public void Init()
        {
            // The unlocked check skips the lock once a client exists. The second check inside the
            // lock stops two racing callers from both connecting.
            if (_smppClient != null)
                return;

            lock (_locker)
            {
                if (_smppClient != null)
                    return;

                // The new client stays local until both connect and bind succeed, so _smppClient
                // is only ever set to a bound client. A failure throws and leaves the field null,
                // so a later Init can try again.
                var smppClient = new SmppClient();
                if (!smppClient.ConnectAsync(Configuration.HostName,Configuration.Port).Result) {
                    var message =
                        $"Failed to connect to SMPP. Host: {Configuration.HostName}, Port: {Configuration.Port}";
                    _logger.ErrorWithoutException($"{nameof(SmppSmsSender)}.{nameof(Init)}", message);
                    throw new BaseServerException(message);
                }

                var bindResp = smppClient.BindAsync(
                    Configuration.UserName,
                    Configuration.Password,
                    Configuration.ConnectionMode).Result;

                if (bindResp.Header.Status != CommandStatus.ESME_ROK) {
                    var message =
                        $"Failed to bind to SMPP. UserName: {Configuration.UserName}, ConnectionMode: {Configuration.ConnectionMode.ToString()}";

                    _logger.ErrorWithoutException($"{nameof(SmppSmsSender)}.{nameof(Init)}", message);
                    throw new BaseServerException(message);
                }

                smppClient.ConnectionRecovery = Configuration.ConnectionRecovery;
                if (Configuration.ConnectionRecovery) {
                    // The setting is in seconds, so a value of 30 gives a 30-second recovery
                    // delay.
                    smppClient.ConnectionRecoveryDelay = TimeSpan.FromSeconds(Configuration.ConnectionRecoveryDelay);
                    RegisterToSmppClientEvents(smppClient, true);
                }

                _smppClient = smppClient;
            }
        }

        public void StopAndDispose() {
            lock (_locker) {
                if (_smppClient == null)
                    return;

                // An already closed client is not disconnected, only disposed and cleared below.
                // DisconnectAsync is not awaited; Dispose below may run while the disconnect is
                // still in progress.
                if (_smppClient.Status != ConnectionStatus.Closed)
                    _smppClient.DisconnectAsync();
            }

            // Dispose runs outside the lock. It unhooks the events, disposes the client and sets
            // the field to null.
            Dispose();
        }
       


        private void RegisterToSmppClientEvents(SmppClient smppClient, bool register) {
            if (register) {
                // Unsubscribing first means that registering twice still leaves each handler
                // attached only once.
                RegisterToSmppClientEvents(smppClient, false);

                smppClient.evRecoverySucceeded += SmppClient_RecoverySucceeded;
                smppClient.evDisconnected += SmppClient_Disconnected;

                return;
            }

            smppClient.evRecoverySucceeded -= SmppClient_RecoverySucceeded;
            smppClient.evDisconnected -= SmppClient_Disconnected;
        }

        private void SmppClient_RecoverySucceeded(object sender, BindResp data) {
        }

        private void SmppClient_Disconnected(object sender) {
        }

        #region AdditionalMethod

        private SmppSmsSenderConfiguration GetConfiguration() => SmppSmsSenderConfiguration.LoadFromJsonString(GetSmppConfigurationString());
        private string GetSmppConfigurationString()
        {
            var smppconfig = Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), "smppconfig.json");

            // A missing file is only logged here; File.ReadAllText below then throws
            // FileNotFoundException.
            if (!File.Exists(smppconfig))
                _logger.ErrorWithoutException(
                    "GetSmppConfiguration", $"SMPP Configuration file not found. Path: {smppconfig}");

            var smppconfigString = File.ReadAllText(smppconfig);

            if (string.IsNullOrEmpty(smppconfigString))
                _logger.ErrorWithoutException(
                    "GetSmppConfiguration", $"Unable to read smpp Configuration");
            return smppconfigString;
        }
        #endregion

        public void Dispose() {

            // This returns at once when no client exists, so a second Dispose, or Dispose after
            // StopAndDispose, does nothing.
            if (_smppClient == null)
                return;

            RegisterToSmppClientEvents(_smppClient, false);
            _smppClient.Dispose();
            _smppClient = null;
        }
    }
}
