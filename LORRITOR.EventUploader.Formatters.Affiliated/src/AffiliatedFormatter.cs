/*
 * Converts subscriber-manager event messages into JSON strings for an affiliated receiver.
 * Serialize first checks that the account's service package has a non-empty Affiliated setting. It
 * then parses the message data and builds an AffiliatedEventMessage in GeneratePayload, which
 * takes its location from the alert attributes through ExtractLocation. A null result means
 * nothing is sent, either because the account is not affiliated or because the event type is not
 * handled.
 */
using LORRITOR.EventUploader.Common.Interfaces;
using LORRITOR.EventUploader.Formatters.Common.Model.Enums;
using LORRITOR.EventUploader.Formatters.Common.Model.Utility;
using LORRITOR.EventUploader.Formatters.Common.Utilities;
using LORRITOR.EventUploader.Transmitters.Affiliated.Common.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.ServicePackages;

namespace LORRITOR.EventUploader.Formatters.Affiliated
{
    public class AffiliatedFormatter : IFormatter<string>
    {
        private static readonly Logger _logger = new Logger(typeof(AffiliatedFormatter), ElraRaLogicalUnit.SubscriberManager);
        private IDevicesDataManagerAdl _devicesDataManagerAdl;
        private readonly IServicePackageDataAccess _servicePackageDataAccess;
        private int _subscriberId;

        public AffiliatedFormatter(IDevicesDataManagerAdl devicesDataManagerAdl, IServicePackageDataAccess servicePackageDataAccess)
        {
            _devicesDataManagerAdl = devicesDataManagerAdl;
            _servicePackageDataAccess = servicePackageDataAccess;
        }

        public int SubscriberId
        {
            get { return _subscriberId; }
            set { _subscriberId = value; }
        }

        /// <summary>
        /// The account is padded to eight digits, so AccountId 1234 becomes "00001234" for both the
        /// package lookup and the payload. Callers must treat a null result as nothing to send.
        /// </summary>
        public string Serialize(IEupSubscriberManagerInternalServerMessagePayload message, ConcurrentDictionary<string, object> state)
        {
            var account = message.AccountId.ToString("D8");
            if (!ServicePackageIsAffiliated(account))
                return null;

            // This parse is outside GeneratePayload's try, so data that is not a JSON object
            // throws the Json.NET exception directly.
            var jsonMessege = JObject.Parse(message.Data);
            var eventType = ExtentionMethods.GetEventType(message);

            var payload = GeneratePayload(eventType, account, jsonMessege);
            if (payload == null) return null;

            return JsonConvert.SerializeObject(payload);
        }

        private AffiliatedEventMessage GeneratePayload(EventTypes eventType, string account, JObject jsonMessege)
        {
            var repair = new AffiliatedEventMessage();
            try
            {

                // Only DeviceAlarm and DeviceTrouble produce a message, mapped to NewDeviceSignal
                // and Trouble. Any other type is logged and yields null before any field is read.
                switch (eventType)
                {
                    case EventTypes.DeviceAlarm:
                        repair.Signaltype = Transmitters.Affiliated.Common.Enums.SignalTypes.NewDeviceSignal;
                        break;

                    case EventTypes.DeviceTrouble:
                        repair.Signaltype = Transmitters.Affiliated.Common.Enums.SignalTypes.Trouble;
                        break;
                    default:
                        _logger.Info($"GeneratePayload - eventType arrived = {eventType}");
                        return null;
                }

                repair.Account = account;

                repair.Location = ExtractLocation(jsonMessege);
                repair.Id = JsonHelper.ExtractAlertId(jsonMessege);
                // The time is written as "yyyy-MM-dd HH:mm:ss" with no zone marker.
                repair.EventTime = EventUploader.Formatters.Common.Model.Utility.JsonHelper.ExtractPanelUtcTime(jsonMessege).ToString("yyyy-MM-dd HH:mm:ss");
                repair.ZoneId = EventUploader.Formatters.Common.Model.Utility.JsonHelper.ExtractDeviceId(jsonMessege).ToString();

            }
            catch (Exception ex)
            {
                // The caught exception is kept only as text inside the message, not as an inner
                // exception.
                throw new ArgumentException($"#Can't format event of type {eventType.GetType().FullName} with EventCode of {eventType} message {ex}", "AffiliatedEventMessage");
            }

            return repair;
        }

        /// <summary>
        /// Reads name/value pairs from the AlertAttributes array and ignores any other names. A
        /// missing or unparsable value leaves its field at its default. If the array is absent, the
        /// foreach throws, and GeneratePayload wraps that exception.
        /// </summary>
        private AffiliatedLocation ExtractLocation(JObject jsonMessege)
        {
            var repair = new AffiliatedLocation { };
            foreach (JToken t1 in jsonMessege.SelectToken("AlertAttributes"))
            {

                switch ((string)t1.SelectToken("name"))
                {
                    case "HorizontalAccuracy":
                        // The invariant culture makes "12.5" parse as 12.5 regardless of the
                        // server's locale.
                        if (float.TryParse((string)t1.SelectToken("value"), NumberStyles.Float, CultureInfo.InvariantCulture, out var v))
                            repair.HorizontalAccuracy = v;
                        break;
                    case "Latitude":
                        if (float.TryParse((string)t1.SelectToken("value"), NumberStyles.Float, CultureInfo.InvariantCulture, out var v2))
                            repair.Latitude = v2;
                        break;
                    case "Longitude":
                        if (float.TryParse((string)t1.SelectToken("value"), NumberStyles.Float, CultureInfo.InvariantCulture, out var v3))
                            repair.Longitude = v3;
                        break;
                    case "GPSTimeStamp":
                        // Unlike the coordinates, this parse uses the current culture. The result
                        // is re-emitted in the same layout as EventTime.
                        if (DateTime.TryParse((string)t1.SelectToken("value"), out var GPSTimeStamp))
                        {
                            repair.GPSTimeStamp = GPSTimeStamp.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        break;
                }
            }
            return repair;
        }

        /// <summary>
        /// A missing package or missing settings returns false instead of throwing.
        /// </summary>
        private bool ServicePackageIsAffiliated(string account)
        {
            var servicePackage = _servicePackageDataAccess.GetPackageForAccount(account);
            if (servicePackage != null && servicePackage.DefaultSettings != null && !string.IsNullOrEmpty(servicePackage.DefaultSettings.Affiliated))
                return true;
            return false;
        }
    }
}
