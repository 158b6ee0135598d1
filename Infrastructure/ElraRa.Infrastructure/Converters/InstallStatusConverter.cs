using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Converters
{
    public static class InstallStatusConverter
    {
        /// <summary>Reads back an install status stored by its member name; an unknown name gives the default.</summary>
        public static AdlExpressInstallStatusEnum ConvertStringToInstallStatus(this string status) =>
            Enum.TryParse(status, out AdlExpressInstallStatusEnum result) ? result : default;
    }
}
