/*
 * Describes the panel command coded "TM", which switches installation test mode on or off and
 * carries its settings. Each argument property has a formatter attribute that gives its position,
 * width and format string, and the numeric properties also declare an allowed range. The
 * constructor is protected internal, so only code in this assembly or a subclass can create the
 * command. The EHCP factory builds it with mode 1 to start test mode, and with mode 0 and all-zero
 * values to end it.
 */
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Validation
{
    [System.Serializable]
    public class EhcpInstallationTestModeStatusChange : TordaNixCommand
    {
        /// <summary>
        /// The factory's start method and end method both produce this same two-letter code.
        /// </summary>
        public override string CommandCode { get { return "TM"; } }

        /// <summary>
        /// The access code goes to the base command, and the five settings are stored in the
        /// properties below.
        /// </summary>
        protected internal EhcpInstallationTestModeStatusChange(int installationTestMode, string accessCode, bool technicalVoiceAnnouncementsEnabled,
            int testModeTimeLimitMinutes, int technicalInformationEventsIntervalMinutes, int activityFilesIntervalMinutes)
            : base(accessCode)
        {
            InstallationTestMode = installationTestMode;
            TechnicalVoiceAnnouncementsEnabled = technicalVoiceAnnouncementsEnabled;
            TestModeTimeLimitMinutes = testModeTimeLimitMinutes;
            TechnicalInformationEventsIntervalMinutes = technicalInformationEventsIntervalMinutes;
            ActivityFilesIntervalMinutes = activityFilesIntervalMinutes;
        }

        /// <summary>
        /// One digit: 1 starts test mode, 0 ends it.
        /// </summary>
        [NumberArgumentFormatter(Position = 1, Length = 1, Format = "{0:d1}", IsHex = false)]
        [RangeIntegerValidator(0, 1)]
        public int InstallationTestMode { get; set; }

        /// <summary>
        /// This is a single character at position 2, between the mode digit and the time limit.
        /// </summary>
        [BoolArgumentFormatter(Position = 2, Length = 1)]
        public bool TechnicalVoiceAnnouncementsEnabled { get; set; }

        /// <summary>
        /// Two uppercase hex digits, so 90 minutes becomes "5A". Values are limited to 0..255 so
        /// they fit in two characters.
        /// </summary>
        [NumberArgumentFormatter(Position = 3, Length = 2, Format = "{0:X2}", IsHex = false)]
        [RangeIntegerValidator(0, 255)]
        public int TestModeTimeLimitMinutes { get; set; }

        /// <summary>
        /// Two decimal digits, limited to 0..60.
        /// </summary>
        [NumberArgumentFormatter(Position = 4, Length = 2, Format = "{0:d2}", IsHex = false)]
        [RangeIntegerValidator(0, 60)]
        public int TechnicalInformationEventsIntervalMinutes { get; set; }

        /// <summary>
        /// This uses two decimal digits, so 5 minutes becomes "05", and it has the same 0..60 range
        /// as the technical events interval.
        /// </summary>
        [NumberArgumentFormatter(Position = 5, Length = 2, Format = "{0:d2}", IsHex = false)]
        [RangeIntegerValidator(0, 60)]
        public int ActivityFilesIntervalMinutes { get; set; }
    }
}
