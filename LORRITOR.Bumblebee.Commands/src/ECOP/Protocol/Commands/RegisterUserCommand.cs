/*
 * Builds the "73" registration command for a user; every field and its formatting come from
 * UserCommand. The user id is fixed at 1 in the base call, while the master id, PIN, security
 * level, access hours, permission bytes and zones pass through unchanged.
 */
using LORRITOR.Bumblebee.Common.Types;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class RegisterUserCommand : UserCommand
    {
        protected internal RegisterUserCommand()
        {
        }

        protected internal RegisterUserCommand(
            int panelId, Guid id, int masterId, string pinCode, UserSecurityLevel securityLevel,
            byte accessHours, CommunityByte1 communityByte1, CommunityByte2 communityByte2,
            DevicePartition videoMonitoringZones, DevicePartition homeControlZones, DevicePartition restrictedDisarmZones)
            : base("73", 1, panelId, id, masterId, pinCode, securityLevel, accessHours, communityByte1, communityByte2,
                    videoMonitoringZones, homeControlZones, restrictedDisarmZones)
        {
        }
    }
}
