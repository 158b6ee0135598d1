/*
 * Drives AffiliatedFormatter with a record payload and with doubles for device and service-package
 * data, then parses its JSON and checks field values. It also checks the heartbeat formatter's
 * fixed message. CreateFormatter chains three Fake doubles so that any service-package lookup
 * yields a package whose default settings answer every call with the given affiliated value.
 * Serialize is expected to return null for an event type it does not format and for an account
 * whose settings give null.
 */
using System.Collections.Concurrent;
using System.Globalization;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.ServicePackages;
using LORRITOR.EventUploader.Formatters.Affiliated;
using LORRITOR.EventUploader.Transmitters.Affiliated.Common.Enums;
using Newtonsoft.Json.Linq;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using Xunit;

namespace BackEnd.Tests.Formatters
{
    public class AffiliatedFormattersTests
    {
        /// <summary>
        /// The alarm body holds an alert id, the panel's UTC time, a device id and attributes given
        /// as name/value pairs with string values.
        /// </summary>
        private const string AlarmData = "{\"AlertId\":77,\"PanelUtcTime\":\"2024-01-05T13:07:09Z\",\"DeviceId\":5,\"AlertAttributes\":["
            + "{\"name\":\"Latitude\",\"value\":\"32\"},{\"name\":\"GPSTimeStamp\",\"value\":\"2024-01-05T13:07:00\"}]}";

        [Fact]
        public void AlarmEventOfAffiliatedAccountBecomesAffiliatedJson()
        {
            var json = JObject.Parse(CreateFormatter("AFF1").Serialize(new Payload(1234, "DeviceAlarm", AlarmData), new ConcurrentDictionary<string, object>()));
            Assert.Equal((int)SignalTypes.NewDeviceSignal, (int)json["Signaltype"]);
            // Account id 1234 comes out zero-padded to eight digits.
            Assert.Equal("00001234", (string)json["Account"]);
            Assert.Equal(77, (int)json["Id"]);
            // The ISO UTC time is rewritten in "yyyy-MM-dd HH:mm:ss" form, with the T and the Z
            // dropped.
            Assert.Equal("2024-01-05 13:07:09", (string)json["EventTime"]);
            // The numeric DeviceId 5 comes out as the string ZoneId "5".
            Assert.Equal("5", (string)json["ZoneId"]);
            // The string attribute "32" is parsed into the number 32.
            Assert.Equal(32f, (float)json["Location"]["Latitude"]);
            Assert.Equal("2024-01-05 13:07:00", (string)json["Location"]["GPSTimeStamp"]);
        }

        [Fact]
        public void DotDecimalLatitudeIsReadOnACommaDecimalHost()
        {
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the comma is the decimal separator, so a culture-sensitive parse of
            // "32.5" would give 325 instead of 32.5.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var json = JObject.Parse(CreateFormatter("AFF1").Serialize(new Payload(1234, "DeviceAlarm", AlarmData.Replace("\"32\"", "\"32.5\"")), new ConcurrentDictionary<string, object>()));
                Assert.Equal(32.5f, (float)json["Location"]["Latitude"]);
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave later tests on
                // this thread running under de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void OtherEventTypeGivesNull()
        {
            // The body is valid, so the null comes from the event type alone.
            Assert.Null(CreateFormatter("AFF1").Serialize(new Payload(1234, "PanelArmed", AlarmData), new ConcurrentDictionary<string, object>()));
        }

        [Fact]
        public void AccountWithoutAffiliatedPackageGivesNull()
        {
            // A null settings value gives an account without the affiliated package, so nothing is
            // produced.
            Assert.Null(CreateFormatter(null).Serialize(new Payload(1234, "DeviceAlarm", AlarmData), new ConcurrentDictionary<string, object>()));
        }

        [Fact]
        public void HeartbeatIsTheFixedAffiliatedCheckMessage()
        {
            var json = JObject.Parse(new HBAffiliatedFormatter().GetMessage(new ConcurrentDictionary<string, object>()));
            Assert.Equal("CHECKAPIESS", (string)json["CsNo"]);
            Assert.Equal("advanced", (string)json["SignalType"]);
            Assert.Equal("HRT", (string)json["ZoneId"]);
            // The event id is a fixed value, not one generated per call.
            Assert.Equal(new Guid("11111111-1111-1111-1111-111111111111"), (Guid)json["EventId"]);
            // Only the format of the event time is checked, because the time is taken when the
            // call runs.
            Assert.Matches(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$", (string)json["EventTime"]);
        }

        private static AffiliatedFormatter CreateFormatter(string affiliated)
        {
            // Every call on the settings double answers with the given string, whichever member is
            // asked.
            var settings = Fake<IServicePackageDefaultSettings>.Of((_, _) => affiliated);
            var package = Fake<IVendorServicePackage>.Of((_, _) => settings);
            return new AffiliatedFormatter(Fake<IDevicesDataManagerAdl>.Of((_, _) => null), Fake<IServicePackageDataAccess>.Of((_, _) => package));
        }

        private record Payload(int AccountId, string EventType, string Data) : IEupSubscriberManagerInternalServerMessagePayload
        {
            /// <summary>
            /// Header is null; the tests supply only the account id, event type and data.
            /// </summary>
            public ServerMessageHeader Header => null;
        }
    }
}
