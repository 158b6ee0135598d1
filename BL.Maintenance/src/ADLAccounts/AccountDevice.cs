/*
 * Holds the data of one device linked to an account as a settable property bag behind
 * IAccountDevice, with one value computed from the hexadecimal serial number.
 */
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Notification;

namespace BL.Maintenance.ADLAccounts
{
    public class AccountDevice : IAccountDevice
    {
        public int Id { get; set; }

        /// <summary>
        /// Parses SerialNumber as hex on every read, so "1A" gives 26; a null or non-hex serial
        /// throws here, not when it is set.
        /// </summary>
        public int DecimalSerialNumber => int.Parse(this.SerialNumber, System.Globalization.NumberStyles.HexNumber);

        public string SerialNumber { get; set; }

        public AdlDeviceTypeEnum DeviceType { get; set; }

        public AdlHardwareDeviceTypeEnum HardwareDeviceType { get; set; }

        public string ApplicationType { get; set; }

        public string MobileDeviceId { get; set; }

        public ContextMetaDataDto MetaData { get; set; }

        public string Label { get; set; }

        public int PanelObjectNumberConnected { get; set; }

        public int UserObjectNumberConnected { get; set; }

    }

}
