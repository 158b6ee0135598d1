/*
 * Builds the "PS" command that gives a panel the FTP details for fetching a script file: port,
 * address, credentials, path, file size, retry count, timeout and a seed. Both constructors set
 * the values through InitValues, and the shorter one takes port, retries and timeout from the
 * Default constants. The formatter attributes place the arguments at positions 1 to 9, each with a
 * ',' argument, and the data annotations state their allowed lengths and ranges.
 */
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class PutScriptFileCommand : ECOPCommand
    {
        /// <summary>
        /// Limits used by the StringLength and Range attributes below. A value inside each range
        /// fits its formatted width: 65535 takes five digits, 9 takes one, and 9999 is hex "270F",
        /// which takes four.
        /// </summary>
        private const int MaxIpAddress = 20;
        private const int MinFtpPort = 0;
        private const int MaxFtpPort = 65535;
        private const int MaxFtpPortLength = 5;
        private const int MinRetries = 0;
        private const int MaxRetries = 9;
        private const int MaxRetriesLength = 1;
        private const int MaxUserNameLength = 20;
        private const int MaxPasswordLength = 20;
        private const int MaxFtpPathLength = 177;
        private const int MaxFileSizeLength = 4;
        private const int MinTimeout = 0;
        private const int MaxTimeout = 9999;
        private const int MaxTimeoutLength = 4;
        private const int MaxSeedLength = 32;
        /// <summary>
        /// The shorter constructor uses these: port 0, three retries, and a timeout of 258, which
        /// "{0:X4}" writes as "0102".
        /// </summary>
        private const int DefaultFtpPort = 0;
        private const int DefaultTimeout = 258;
        private const int DefaultRetries = 3;

        /// <summary>
        /// Written as five zero-padded digits, so port 21 becomes "00021".
        /// </summary>
        [Required]
        [NumberArgumentFormatter(1, 5, "{0:d5}", ',')]
        [Range(MinFtpPort, MaxFtpPort, 
            ErrorMessage = "FtpPort number is not in the correct range")]
        public int FtpPort { get; set; }


        [Required]
        [StringArgumentFormatter(2, 20, ',')]
        [StringLength(MaxIpAddress, ErrorMessage = "IpAddress field exceeded its length")]
        public string IpAddress { get; set; }

        [StringArgumentFormatter(3, 20, ',')]
        [Required]
        [StringLength(MaxUserNameLength, ErrorMessage = "UserName field exceeded its length")]
        public string UserName { get; set; }

        [StringArgumentFormatter(4, 20, ',')]
        [Required]
        [StringLength(MaxPasswordLength, ErrorMessage = "Password field exceeded its length")]
        public string Password { get; set; }

        /// <summary>
        /// The widest field, up to 177 characters, the same limit as MaxFtpPathLength.
        /// </summary>
        [StringArgumentFormatter(5, 177, ',')]
        [Required]
        [StringLength(MaxFtpPathLength, ErrorMessage = "FTPPath field exceeded its length")]
        public string FtpPath { get; set; }

        /// <summary>
        /// Checked against MaxFileSizeLength, so it holds at most four characters.
        /// </summary>
        [StringArgumentFormatter(6, 4, ',')]
        [Required]
        [StringLength(MaxFileSizeLength, ErrorMessage = "CheckSum field exceeded its length")]
        public string FileSize { get; set; }

        [NumberArgumentFormatter(7, 1, "{0:d1}", ',')]
        [Required]
        [Range(MinRetries, MaxRetries, 
            ErrorMessage = "Retries is not in the correct range")]
        public int Retries { get; set; }

        /// <summary>
        /// Written in hexadecimal rather than decimal, so a timeout of 1000 becomes "03E8".
        /// </summary>
        [NumberHexArgumentFormatter(8, 4, "{0:X4}", ',')]
        [Required]
        [Range(MinTimeout, MaxTimeout, ErrorMessage = "Timeout is not in the correct range")]
        public int Timeout { get; set; }

        /// <summary>
        /// Only Required applies here. The formatter width of 32 equals MaxSeedLength.
        /// </summary>
        [StringArgumentFormatter(9, 32, ',')]
        [Required]
        public string Seed { get; set; }

        /// <summary>
        /// Both constructors use this to set every argument. It takes the port first, while the
        /// constructors take it near the end, so the values must be matched carefully by position.
        /// </summary>
        private void InitValues(int ftpPort, string ftpIp, string userName, string password,
            string ftpPath, string fileSize, int retries, int timeout, string seed)
        {
            FtpPort = ftpPort;
            IpAddress = ftpIp;
            UserName = userName;
            Password = password;
            FtpPath = ftpPath;
            FileSize = fileSize;
            Retries = retries;
            Timeout = timeout;
            Seed = seed;
        }

        protected internal PutScriptFileCommand()
        {
        }

        /// <summary>
        /// Port, retries and timeout are stored as given. The Range attributes on their properties
        /// state the limits.
        /// </summary>
        protected internal PutScriptFileCommand(int panelId, Guid id, string ftpIp, string userName, string password,
            string ftpPath, string fileSize, int retries, int timeout, int ftpPort, string seed)
            : base(panelId, "PS", id)
        {
            InitValues(ftpPort, ftpIp, userName, password, ftpPath, fileSize, retries, timeout, seed);
        }

        protected internal PutScriptFileCommand(int panelId, Guid id, string ftpIp, string userName, string password,
            string ftpPath, string fileSize, string seed)
            : base(panelId, "PS", id)
        {
            // Takes port 0, 3 retries and timeout 258 from the Default constants.
            InitValues(DefaultFtpPort, ftpIp, userName, password, ftpPath, fileSize, DefaultRetries, DefaultTimeout, seed);
        }
    }
}
