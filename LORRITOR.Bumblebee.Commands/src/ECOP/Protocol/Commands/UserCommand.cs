/*
 * Holds the fields shared by user commands: master and user ids, security level, remaining access
 * hours, fifteen permission flags, three zone partitions and the PIN. Callers give the permissions
 * as two flag bytes, CommunityByte1 and CommunityByte2. The constructor splits every defined bit
 * into its own bool property, and the formatter attributes write those bools as single characters
 * at positions 5 to 19. ModifyUserCommand and RegisterUserCommand add only their protocol code and
 * how the user id is chosen.
 */
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public abstract class UserCommand : ECOPCommand
    {
        /// <summary>
        /// Flags for the first permission byte. Each of the eight bits maps to one bool property in
        /// the constructor, and All is 255, which sets every one.
        /// </summary>
        [Flags]
        [Serializable]
        public enum CommunityByte1 : byte
        {
            None = 0,
            IsAttendance = 1,
            EnableVideoMonitoring = 2,
            EnableHomeControl = 4,
            EnableSOSButton = 8,
            EnableSOSView = 16,
            EnableTechnicalView = 32,
            EnableSecurityControl = 64,
            IsAudioMonitored = 128,
            All = IsAttendance | EnableVideoMonitoring | EnableHomeControl | EnableSOSButton | EnableSOSView | EnableTechnicalView | EnableSecurityControl | IsAudioMonitored
        }

        /// <summary>
        /// Flags for the second permission byte. Only seven bits are defined, so All is 127, and
        /// bit 128 has no property.
        /// </summary>
        [Flags]
        [Serializable]
        public enum CommunityByte2 : byte
        {
            None = 0,
            IsVideoMonitored = 1,
            IsMonitoredUser = 2,
            MustEnterPinCode = 4,
            ReceiveKeyAutomatically = 8,
            RequiresKeyApproval = 16,
            EnableOpenZonesView = 32,
            EnableSecurityView = 64,
            All = IsVideoMonitored | IsMonitoredUser | MustEnterPinCode | ReceiveKeyAutomatically | RequiresKeyApproval | EnableOpenZonesView | EnableSecurityView
        }

        /// <summary>
        /// Number of defined flags in each byte: eight in CommunityByte1 and seven in
        /// CommunityByte2.
        /// </summary>
        private const int CommunityBite1Size = 8;
        private const int CommunityBite2Size = 7;

        /// <summary>
        /// Written as two zero-padded digits, and RangeIntegerValidator limits it to 1 to 32, so
        /// master 3 becomes "03".
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [RangeIntegerValidator(1, 32)]
        public int MasterId { get; set; }

        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [RangeIntegerValidator(1, 32)]
        public int UserId { get; set; }

        [EnumArgumentFormatter(3, 1, typeof(UserSecurityLevel), "{0:d1}")]
        public UserSecurityLevel SecurityLevel { get; set; }

        /// <summary>
        /// Written as three zero-padded digits. The constructor takes a byte, so values set there
        /// run from 0 to 255 and fit, for example 7 becomes "007".
        /// </summary>
        [NumberArgumentFormatter(4, 3, "{0:d3}")]
        public int RemainingAccessHours { get; set; }

        /// <summary>
        /// Positions 5 to 12 follow CommunityByte1 from its lowest bit to its highest, and
        /// positions 13 to 19 follow CommunityByte2 the same way. These positions stay in step with
        /// the bit order only while both are changed together.
        /// </summary>
        [BoolArgumentFormatter(5, 1)]
        public bool IsAttendance { get; set; }

        [BoolArgumentFormatter(6, 1)]
        public bool EnableVideoMonitoring { get; set; }

        [BoolArgumentFormatter(7, 1)]
        public bool EnableHomeControl { get; set; }

        [BoolArgumentFormatter(8, 1)]
        public bool EnableSOSButton { get; set; }

        [BoolArgumentFormatter(9, 1)]
        public bool EnableSOSView { get; set; }

        [BoolArgumentFormatter(10, 1)]
        public bool EnableTechnicalView { get; set; }

        [BoolArgumentFormatter(11, 1)]
        public bool EnableSecurityControl { get; set; }

        [BoolArgumentFormatter(12, 1)]
        public bool IsAudioMonitored { get; set; }

        /// <summary>
        /// From here on the flags come from CommunityByte2, starting with its lowest bit, 1.
        /// </summary>
        [BoolArgumentFormatter(13, 1)]
        public bool IsVideoMonitored { get; set; }

        [BoolArgumentFormatter(14, 1)]
        public bool IsMonitoredUser { get; set; }

        [BoolArgumentFormatter(15, 1)]
        public bool MustEnterPinCode { get; set; }

        [BoolArgumentFormatter(16, 1)]
        public bool ReceiveKeyAutomatically { get; set; }

        [BoolArgumentFormatter(17, 1)]
        public bool RequiresKeyApproval { get; set; }

        [BoolArgumentFormatter(18, 1)]
        public bool EnableOpenZonesView { get; set; }

        [BoolArgumentFormatter(19, 1)]
        public bool EnableSecurityView { get; set; }

        /// <summary>
        /// The three zone partitions, each three characters wide, are stored from the constructor
        /// unchanged.
        /// </summary>
        [EnumArgumentFormatter(20, 3, typeof(DevicePartition), "{0:d3}")]
        public DevicePartition VideoMonitoringZones { get; set; }

        [EnumArgumentFormatter(21, 3, typeof(DevicePartition), "{0:d3}")]
        public DevicePartition HomeControlZones { get; set; }

        [EnumArgumentFormatter(22, 3, typeof(DevicePartition), "{0:d3}")]
        public DevicePartition RestrictedDisarmZones { get; set; }

        /// <summary>
        /// StringLength caps the PIN at four characters. It is the last argument, at position 23.
        /// </summary>
        [StringArgumentFormatter(23, 4)]
        [StringLength(4, ErrorMessage = "User Code length must be 4 digit")]
        public string PinCode { get; set; }

        protected internal UserCommand()
        {
        }

        /// <summary>
        /// Sets every field. The protocol code and id go to ECOPCommand, and the user id comes from
        /// the subclass, which either passes the caller's value or a fixed 1.
        /// </summary>
        protected internal UserCommand(string code, int userId, int panelId, Guid id,
            int masterId, string pinCode, UserSecurityLevel securityLevel,
            byte accessHours, CommunityByte1 communityByte1, CommunityByte2 communityByte2,
            DevicePartition videoMonitoringZones, DevicePartition homeControlZones, DevicePartition restrictedDisarmZones)
            : base(panelId, code, id)
        {
            MasterId = masterId;
            UserId = userId;
            SecurityLevel = securityLevel;
            RemainingAccessHours = accessHours;
            // A flag is true only when its bit is set in the given byte. For communityByte1 = 10
            // (2 | 8), EnableVideoMonitoring and EnableSOSButton become true and the other six
            // become false; None leaves all eight false.
            IsAttendance = (communityByte1 & CommunityByte1.IsAttendance) == CommunityByte1.IsAttendance;
            EnableVideoMonitoring = (communityByte1 & CommunityByte1.EnableVideoMonitoring) == CommunityByte1.EnableVideoMonitoring;
            EnableHomeControl = (communityByte1 & CommunityByte1.EnableHomeControl) == CommunityByte1.EnableHomeControl;
            EnableSOSButton = (communityByte1 & CommunityByte1.EnableSOSButton) == CommunityByte1.EnableSOSButton;
            EnableSOSView = (communityByte1 & CommunityByte1.EnableSOSView) == CommunityByte1.EnableSOSView;
            EnableTechnicalView = (communityByte1 & CommunityByte1.EnableTechnicalView) == CommunityByte1.EnableTechnicalView;
            EnableSecurityControl = (communityByte1 & CommunityByte1.EnableSecurityControl) == CommunityByte1.EnableSecurityControl;
            IsAudioMonitored = (communityByte1 & CommunityByte1.IsAudioMonitored) == CommunityByte1.IsAudioMonitored;
            // The same test applied to the second byte. Bit 128 matches none of these flags, so
            // setting it changes nothing.
            IsVideoMonitored = (communityByte2 & CommunityByte2.IsVideoMonitored) == CommunityByte2.IsVideoMonitored;
            IsMonitoredUser = (communityByte2 & CommunityByte2.IsMonitoredUser) == CommunityByte2.IsMonitoredUser;
            MustEnterPinCode = (communityByte2 & CommunityByte2.MustEnterPinCode) == CommunityByte2.MustEnterPinCode;
            ReceiveKeyAutomatically = (communityByte2 & CommunityByte2.ReceiveKeyAutomatically) == CommunityByte2.ReceiveKeyAutomatically;
            RequiresKeyApproval = (communityByte2 & CommunityByte2.RequiresKeyApproval) == CommunityByte2.RequiresKeyApproval;
            EnableOpenZonesView = (communityByte2 & CommunityByte2.EnableOpenZonesView) == CommunityByte2.EnableOpenZonesView;
            EnableSecurityView = (communityByte2 & CommunityByte2.EnableSecurityView) == CommunityByte2.EnableSecurityView;
            VideoMonitoringZones = videoMonitoringZones;
            HomeControlZones = homeControlZones;
            RestrictedDisarmZones = restrictedDisarmZones;
            // The PIN is stored as given; the StringLength attribute above describes its limit.
            PinCode = pinCode;
        }
    }
}
