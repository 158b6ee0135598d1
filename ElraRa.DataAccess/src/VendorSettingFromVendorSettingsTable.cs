/*
 * An internal name/value pair for a vendor setting, with a flag marking the default value.
 */
namespace ElraRa.DataAccess
{
    internal class VendorSettingFromVendorSettingsTable
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsDefault { get; set; }
    }
}
