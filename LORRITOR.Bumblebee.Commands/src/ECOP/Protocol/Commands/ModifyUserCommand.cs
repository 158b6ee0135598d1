/*
 * Builds the "89" user command; every field and its formatting come from UserCommand. The caller
 * chooses the user id, which is passed through as the second base argument.
 */
using LORRITOR.Bumblebee.Common.Types;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class ModifyUserCommand : UserCommand
    {
        protected internal ModifyUserCommand()
        {
        }

        /// <summary>
        /// The panel id comes before the user id here, while the base constructor takes the user id
        /// first.
        /// </summary>
        protected internal ModifyUserCommand(
            int panelId, int userId, Guid id, int masterId, string pinCode, UserSecurityLevel securityLevel,
            byte accessHours, CommunityByte1 communityByte1, CommunityByte2 communityByte2,
            DevicePartition videoMonitoringZones, DevicePartition homeControlZones, DevicePartition restrictedDisarmZones)
            : base("89", userId, panelId, id, masterId, pinCode, securityLevel, accessHours, communityByte1, communityByte2,
                    videoMonitoringZones, homeControlZones, restrictedDisarmZones)
        {
        }
    }
}
