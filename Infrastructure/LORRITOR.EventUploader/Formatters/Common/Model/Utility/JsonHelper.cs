using Newtonsoft.Json.Linq;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Utility
{
    /// <summary>
    /// Reads the fields of an event's JSON data; a missing field throws.
    /// </summary>
    public static class JsonHelper
    {
        public static int ExtractAlertId(JObject message) => (int)message.SelectToken("AlertId");

        public static DateTime ExtractPanelUtcTime(JObject message) => (DateTime)message.SelectToken("PanelUtcTime");

        public static int ExtractDeviceId(JObject message) => (int)message.SelectToken("DeviceId");
    }
}
