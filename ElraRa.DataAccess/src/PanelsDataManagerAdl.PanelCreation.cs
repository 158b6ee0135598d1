/*
 * Reads and creates control panel rows in CpTbl, opening a fresh HC_DBEntities context inside each
 * public query or insert, so no state is shared between calls except the database. It maps a
 * panel's stored module values and STUN flags onto a configuration object resolved from the IoC
 * container. It also builds default device labels, finds a panel's SIM number from a zero-padded
 * account string, and inserts new panels, returning their generated id.
 */
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {

        private IPanelConfigurationCommunicationModule GetPanelCommunicationModules(CpTbl panel)
        {
            // Without a panel or either stored module value, a freshly resolved configuration is
            // returned untouched rather than partly filled.
            if (panel == null || !panel.OnboardCommunicationModules.HasValue || !panel.EnabledCommunicationModules.HasValue)
                return Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<IPanelConfigurationCommunicationModule>();

            var config = Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<IPanelConfigurationCommunicationModule>();

            // Both module sets are overwritten from the stored integers before the active set is
            // adjusted.
            config.OnboardCommunicationModules = config.OnboardCommunicationModules.SetFromInt(panel.OnboardCommunicationModules.Value);
            config.EnabledCommunicationModules = config.EnabledCommunicationModules.SetFromInt(panel.EnabledCommunicationModules.Value);

            // The flags are nullable, so "== true" treats null like false: the STUN module is then
            // removed from the active set rather than left as it was.
            config.ActiveCommunicationsForPanel = panel.StunCellularActive == true ? config.ActiveCommunicationsForPanel.AddModuleDefinition((int)PanelCommunicationModuleTypes.Stun1Communicator) : config.ActiveCommunicationsForPanel.RemoveModuleDefinition((int)PanelCommunicationModuleTypes.Stun1Communicator);
            config.ActiveCommunicationsForPanel = panel.StunEthernetActive == true ? config.ActiveCommunicationsForPanel.AddModuleDefinition((int)PanelCommunicationModuleTypes.Stun1Ethernet) : config.ActiveCommunicationsForPanel.RemoveModuleDefinition((int)PanelCommunicationModuleTypes.Stun1Ethernet);


            return config;
        }

        /// <summary>
        /// Determines whether or not the panel can receive and process an inbound CSR or Client request message.
        /// </summary>
        /// <param name="panelId">Panel Id of the panel</param>
        /// <returns>True or False whether the panel can receive and process a CSR request message</returns>
        public bool CanPanelReceiveCommand(int panelId)
        {
            using (var context = new HC_DBEntities())
            {
                var panel = context.CpTbl.FirstOrDefault(o => o.CpId == panelId);
                // A missing panel also yields false, so callers cannot tell "not found" from "not
                // allowed".
                return panel != null && panel.ControlPanelServicePackageId != 81;
            }
        }

        public string GetPanelPhoneNumber(int accountIdAsInt)
        {
            var accountAsString = GetAccountNumberAsString(accountIdAsInt);
            using (var context = new HC_DBEntities())
            {
                // The match uses the padded account string from GetAccountNumberAsString, and only
                // the first matching row's SimNum is returned.
                var cpTbl = context.CpTbl.Where(cp => cp.Account == accountAsString).Select(cp => new { Panel = cp }).FirstOrDefault();
                if (cpTbl != null)
                {
                    return cpTbl.Panel.SimNum;
                }

                return null;
            }
        }

        private string GetAccountNumberAsString(int accountIdAsInt)
        {
            // D8 pads to at least eight digits, so 1234 becomes "00001234", matching how accounts
            // are compared in GetPanelPhoneNumber.
            return accountIdAsInt.ToString("D8");
        }

        public string GetDeviceLabelDefault(int deviceNumber, DEVICE_TYPE? deviceType = null)
        {
            // The label is the literal prefix, then the type name or GeneralDeviceLabel, a pipe
            // and the number; device 3 with no type ends in "GeneralDeviceLabel|3".
            return $"{"#{c}"}{(deviceType == null ? "GeneralDeviceLabel" : deviceType.ToString())}|{deviceNumber}";
        }

        public bool IsPanelExists(string account)
        {
            var retVal = false;
            using (var context = new HC_DBEntities())
            {
                retVal = context.CpTbl.Any(o => o.Account == account);
            }

            return retVal;
        }

        public int? CreatePanel(ICorePanelInformation panelInfo)
        {
            int? cpId = null;

            using (var context = new HC_DBEntities())
            {
                var entity = context.CpTbl.Add(new CpTbl
                {
                    Account = panelInfo.Account,
                    ControlPanelServicePackageId = (int)panelInfo.PanelServicePackage,
                    DeviceType = (int)panelInfo.DeviceType
                }).Entity;

                context.SaveChanges();

                // The id is read only after SaveChanges, once the store has assigned the new row's
                // key.
                cpId = entity.CpId;
            }

            return cpId;
        }
    }
}
