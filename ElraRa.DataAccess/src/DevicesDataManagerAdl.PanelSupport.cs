/*
 * Reads and updates panel capability flags, the latest panel file record, device session tokens
 * and device labels. Each method opens its own HC_DBEntities context and disposes it before
 * returning, so no tracked entities or state are shared between calls. Both label methods build an
 * identifier-to-label dictionary and pass it to SetDeviceLabelForList.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Enums.ExternalParty;
using LORRITOR.Bumblebee.Events.ADL.Aspects;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        [AdlLogAndThrowAspect]
        public uint? GetCurrentPanelInformationRecordId(int panelId)
        {

            using (HC_DBEntities context = new HC_DBEntities())
            {
                // The highest FileId for the panel is taken as the current record.
                var panelFileHistory = context.PanelFileHistory
                            .Where(o => o.PanelId == panelId)
                            .OrderByDescending(o => o.FileId)
                            .FirstOrDefault();

                // A FileId whose text does not parse as uint, such as -5, gives the same result as
                // a panel with no history.
                if (panelFileHistory != null && uint.TryParse(panelFileHistory.FileId.ToString(), out uint FileId))
                {
                    return FileId;
                }

                // For uint? this is null, not zero.
                return default;
            }
        }

        [AdlLogAndThrowAspect]
        private void SetPanelSupportsDeviceSync(int panelId)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                var panel = context.CpTbl.FirstOrDefault(o => o.CpId == panelId);
                // SaveChanges runs only when the flag actually changes from false to true, so a
                // missing panel or one already flagged causes no write.
                if (panel != null && !panel.SupportDeviceSync)
                {
                    panel.SupportDeviceSync = true;
                    context.SaveChanges();
                }
            }
        }

        [AdlLogAndThrowAspect]
        public bool IsPanelSupportDeviceSync(int panelId)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                var panel = context.CpTbl
                            .FirstOrDefault(o => o.CpId == panelId);
                // A missing panel reads as not supporting device sync.
                return panel != null && panel.SupportDeviceSync;
            }
        }

        [AdlLogAndThrowAspect]
        public bool IsPanelSupportDeviceSyncByUserId(int userId)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                // Panels are linked to users through CpUsrTbl (CpId to iCpId); with no ordering, a
                // user linked to several panels gets whichever one the query returns first.
                var panel = context.CpTbl
                            .Join(context.CpUsrTbl,
                            cp => cp.CpId, 
                            cpu => cpu.iCpId,
                            (cp, cpu) => new { cp, cpu })
                            .Where(x => x.cpu.iUsrId == userId)
                            .Select(x => x.cp)
                            .FirstOrDefault();

                return panel != null && panel.SupportDeviceSync;
            }
        }

        [AdlLogAndThrowAspect]
        public bool IsPanelSupportEpa(int panelId)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                var panel = context.CpTbl
                            .FirstOrDefault(o => o.CpId == panelId);
                // A missing panel reads as not supporting EPA.
                return panel != null && panel.SupportEpa.LoadFromDbNullableBool();
            }
        }

        /// <summary>
        /// Remove user AuthenticationProvider type session for deactivated device 
        /// </summary>
        [AdlLogAndThrowAspect]
        public void RemoveDeviceSessionToken(int deviceInstallationId)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                // The device installation id is matched against UserId, and only the first token
                // with the ADL provider name is removed.
                var deviceToken = context.UserSessionToken.FirstOrDefault(o => o.UserId == deviceInstallationId && o.AuthenticationProvider == AuthenticationProviderTypesEnum.ADL.ToString());

                if(deviceToken != null)
                {
                    context.UserSessionToken.Remove(deviceToken);
                }

                // Runs even when no token was found, which then saves nothing.
                context.SaveChanges();
            }
        }

        [AdlLogAndThrowAspect]
        public void SetDeviceLabel(string deviceIdentifier, string deviceLabel)
        {
            // A single label is wrapped in a one-entry dictionary so it goes through the same path
            // as the batch update.
            SetDeviceLabelForList(new Dictionary<string, string> 
                                  {
                                      { deviceIdentifier, deviceLabel }
                                  });
        }

        [AdlLogAndThrowAspect]
        public void SaveDevicesLabels(List<IDeviceAdl> devicesToUpdate)
        {
            // ToDictionary throws if two devices share a DeviceIdentifier or if an identifier is
            // null, so nothing is saved in that case.
            var deviceIdentifierToLabelVals = devicesToUpdate.ToDictionary(device => device.DeviceIdentifier, device => device.Label);
            
            SetDeviceLabelForList(deviceIdentifierToLabelVals);
        }
    }
}
