/*
 * Carries the "TD" command that sets a tag reader's options: the reader id, six on/off settings
 * and a linked door lock id. The constructor passes the panel, message and user ids to
 * DeviceCommand and copies each argument to its property. The attributes place the arguments at
 * positions 1 to 8, write the ids as two zero-padded digits and write each flag as one character.
 */
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class ModifyTagReaderCommand : DeviceCommand
    {
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        public int TagReaderId { get; set; }

        [BoolArgumentFormatter(2, 1)]
        public bool IsBeepEnable { get; set; }

        [BoolArgumentFormatter(3, 1)]
        public bool ActivateDoorlock { get; set; }

        [BoolArgumentFormatter(4, 1)]
        public bool FullExitBeepsEnabled { get; set; }

        [BoolArgumentFormatter(5, 1)]
        public bool IsOutdoorMode { get; set; }

        [BoolArgumentFormatter(6, 1)]
        public bool DoorBellEnabled { get; set; }

        [BoolArgumentFormatter(7, 1)]
        public bool LoudSosEnabled { get; set; }

        /// <summary>
        /// The last argument, written as two zero-padded digits, so door lock 3 becomes "03".
        /// </summary>
        [NumberArgumentFormatter(8, 2, "{0:d2}")]
        public int DoorlockId { get; set; }

        protected internal ModifyTagReaderCommand()
        {
        }

        protected internal ModifyTagReaderCommand(int panelId, Guid messageId, int userId, int tagReaderId,
            bool isBeepEnable, bool activateDoorlock, bool fullExitBeepsEnabled, bool isOutdoorMode,
            bool doorBellEnabled, bool loudSosEnabled, int doorlockId)
            : base(panelId, messageId, "TD", userId)
        {
            TagReaderId = tagReaderId;
            IsBeepEnable = isBeepEnable;
            ActivateDoorlock = activateDoorlock;
            FullExitBeepsEnabled = fullExitBeepsEnabled;
            IsOutdoorMode = isOutdoorMode;
            DoorBellEnabled = doorBellEnabled;
            LoudSosEnabled = loudSosEnabled;
            DoorlockId = doorlockId;
        }
    }
}
