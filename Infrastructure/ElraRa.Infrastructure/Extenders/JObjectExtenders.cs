using Newtonsoft.Json.Linq;

namespace ElraRa.Infrastructure.Extenders
{
    public static class JObjectExtenders
    {
        /// <summary>The element's text, or null when the element is missing.</summary>
        public static string SafeReadValueFromElement(this JObject jObject, string elementName)
        {
            return jObject[elementName]?.ToString();
        }

        /// <summary>The element's value as a bool, or the default when the element is missing or not a bool.</summary>
        public static bool SafeParseElementValueFromElementToBool(this JObject jObject, string elementName, bool defaultValue)
        {
            return bool.TryParse(jObject.SafeReadValueFromElement(elementName), out var value) ? value : defaultValue;
        }
    }
}
