/*
 * Status log entry for one CpId at a DateTime, recording cellular module details, network codes,
 * signal figures, PSTN and Ethernet states and a blacklisted network string.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class CpStatusLog
    {
        public int IdCpStatus { get; set; }
        public int CpId { get; set; }
        public byte LogType { get; set; }
        public DateTime DateTime { get; set; }
        public byte GSMModuleModel { get; set; }
        public string ModuleVersion { get; set; } = null!;
        public string IMEI { get; set; } = null!;
        public string SIMICCId { get; set; } = null!;
        /// <summary>
        /// The short and byte fields are small integers; a byte column such as
        /// RadioSignalStrengthIndicator holds only 0 to 255.
        /// </summary>
        public short? MCC { get; set; }
        public short? MNC { get; set; }
        public byte? AttachedNetworkType { get; set; }
        public byte? RadioSignalStrengthIndicator { get; set; }
        public byte? BER { get; set; }
        public int? TestSequenceId { get; set; }
        public byte? PstnStatus { get; set; }
        public byte? EthernetStatus { get; set; }
        /// <summary>
        /// The IP address is kept as a four-byte int, so an IPv4 address must be packed into it,
        /// and an IPv6 address cannot fit.
        /// </summary>
        public int? IpAddress { get; set; }
        public string? BlacklistedCellularNetwork { get; set; }
    }
}
