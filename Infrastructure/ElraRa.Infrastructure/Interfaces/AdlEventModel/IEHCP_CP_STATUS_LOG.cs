/*
 * Contract for a status log with cellular module details (model, version, IMEI, SIM ICCID, MCC,
 * MNC, network type, signal strength and BER), PSTN and Ethernet status, an IP address and a
 * blacklisted network. Nullable fields may be absent.
 */
namespace ElraRa.Infrastructure.Interfaces.AdlEventModel
{
    public interface IEHCP_CP_STATUS_LOG
    {
        int LogType { get; set; }
        int GSMModuleModel { get; set; }
        string ModuleVersion { get; set; }
        string IMEI { get; set; }
        string SIMICCId { get; set; }
        int? MCC { get; set; }
        int? MNC { get; set; }
        int AttachedNetworkType { get; set; }
        int? RadioSignalStrengthIndicator { get; set; }
        int? BER { get; set; }
        int? TestSequenceId { get; set; }
        int? PstnStatus { get; set; }
        int? EthernetStatus { get; set; }
        /// <summary>
        /// The IP address is held as a nullable int, not as a string.
        /// </summary>
        int? IpAddress { get; set; }
        string BlacklistedCellularNetwork { get; set; }
    }
}
