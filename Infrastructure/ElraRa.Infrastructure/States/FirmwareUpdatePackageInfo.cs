/*
 * The panel id, FTP path and target firmware for a firmware update.
 */
namespace ElraRa.Infrastructure.States
{
    public class FirmwareUpdatePackageInfo
    {
        public int PanelId { get; set; }
        public string FtpPath { get; set; }
        public string TargetFirmware { get; set; }
    }
}
