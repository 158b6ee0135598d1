/*
 * Works out which command-sending methods may be used for one panel account, by filtering a set of
 * method entries ordered by priority. FilterByAccount copies every entry into a fresh collection
 * from the container and then removes entries. Serial port and UDP are dropped when the UDP
 * service is disabled, when STUN is not supported, or when the endpoint or the currently working
 * panel modules lack them. SMS is dropped unless IsSmsEnabledForAccount passes. The instance it is
 * called on is left unchanged, so a shared configured set can be filtered again for each account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Logs;
using ElraRa.Infrastructure.Caching;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace BL.Communications.Panel
{
    /// <summary>
    /// As a SortedSet using PanelEndpointCollectionComparer, two entries with the same Priority
    /// count as one element, so a second entry with an already-used Priority is silently not added.
    /// </summary>
    public class PanelCommandsConfigurationSendingPriorityParameters : SortedSet<PanelCommandsConfigurationSendingMethodPriority>, IPanelCommandsConfigurationSendingPriorityParameters
    {
        private readonly IPanelEndPointDataAccess _panelEndPointDataAccess;
        private readonly IPanelsDataManagerAdl _panelsDataManager;

        /// <summary>
        /// Passing the comparer to the base set is what makes enumeration yield entries in
        /// ascending Priority order.
        /// </summary>
        public PanelCommandsConfigurationSendingPriorityParameters(IPanelEndPointDataAccess panelEndPointDataAccess, IPanelsDataManagerAdl panelsDataManager) : base(new PanelEndpointCollectionComparer())
        {
            _panelEndPointDataAccess = panelEndPointDataAccess;
            _panelsDataManager = panelsDataManager;

        }
    
        public IPanelCommandsConfigurationSendingPriorityParameters FilterByAccount(int panelAccountId, bool udpCommandsServiceEnabled)
        {
            try
            {
                // Filtering works on a copy so this set keeps every configured method; the casts
                // below rely on the container resolving this concrete class, and an
                // InvalidCastException would be logged and rethrown like any other error.
                var newCollection = IocManager.Instance.Resolve<IPanelCommandsConfigurationSendingPriorityParameters>();
                newCollection.AddRange(this.Select(o => o));

                var panelModules = new List<PanelCommandsConfigurationSendingMethodTypesEnum>
                    {PanelCommandsConfigurationSendingMethodTypesEnum.SerialPort, PanelCommandsConfigurationSendingMethodTypesEnum.Udp};

                // The data managers take an eight-digit, zero-padded key, for example 1234 becomes
                // "00001234".
                var accountId = panelAccountId.ToString("D8");
                
                // Because of short-circuiting, the STUN lookup is skipped when UDP is disabled; in
                // either case both serial port and UDP are removed.
                if (!udpCommandsServiceEnabled  || !_panelEndPointDataAccess.DoesPanelSupportStun(panelAccountId))
                {
                    foreach (var sendingMethodType in panelModules)
                    {
                        ((PanelCommandsConfigurationSendingPriorityParameters)newCollection).RemoveByType(sendingMethodType);
                    }
                }
                else
                {
                    //Setup information of panelEndpoint
                    var panelEndpointCommunicationModules = _panelEndPointDataAccess.GetPanelEndPointCommunicationMethods(panelAccountId);
                    foreach (var panelModule in panelModules)
                    {
                        // A module is kept only if the endpoint defines it, and the panel check
                        // below can remove it as well.
                        if (!panelEndpointCommunicationModules.IsModuleDefined(panelModule.ToPanelCommunicationModuleTypes()))
                        {
                            ((PanelCommandsConfigurationSendingPriorityParameters)newCollection).RemoveByType(panelModule);
                        }
                    }

                    //Setup information of panel
                    var panelCommunicationModules = _panelsDataManager.GetPanelCommunicationModules(accountId);
                    // When the panel has no module data, the endpoint result stands as it is.
                    if (panelCommunicationModules != null)
                    {
                        var currentPanelCommunicationModules = panelCommunicationModules.GetCurrentlyWorkingCommunicationModules();
                        foreach (var panelModule in panelModules)
                        {
                            if (!currentPanelCommunicationModules.IsModuleDefined(panelModule.ToPanelCommunicationModuleTypes()))
                            {
                                ((PanelCommandsConfigurationSendingPriorityParameters)newCollection).RemoveByType(panelModule);
                            }
                        }
                    }
                }

                // The SMS check runs whichever branch was taken above.
                if (!IsSmsEnabledForAccount(accountId))
                {
                    ((PanelCommandsConfigurationSendingPriorityParameters)newCollection).RemoveByType(PanelCommandsConfigurationSendingMethodTypesEnum.Sms);
                }

                return newCollection;
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so callers never get a partly filtered
                // collection.
                LogHelper.LogError(new List<string> { "PanelCommandsConfigurationSendingPriorityParameters.FilterByAccount" }, ex);
                throw;
            }
        }

        private bool IsSmsEnabledForAccount(string accountId)
        {
            try
            {
                IInstallationAccount account = _panelsDataManager.GetUserAccount(accountId);
                // SMS needs two things: a GSM module that is currently working and a SIM number
                // that is not blank.
                if (!account.CommunicationModules.GetCurrentlyWorkingCommunicationModules()
                        .IsModuleDefined(PanelCommunicationModuleTypes.RPDDCGSM))
                {
                    return false;
                }
                if (string.IsNullOrWhiteSpace(account.SimNumber))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(new List<string> { "PanelCommandsConfigurationSendingPriorityParameters.IsSmsEnabledForAccount" }, ex);
                throw;
            }
        }

        public void AddRange(IEnumerable<PanelCommandsConfigurationSendingMethodPriority> collectionToAdd)
        {
            try
            {
                foreach (var sendingMethodPriority in collectionToAdd)
                {
                    // Entries are matched by SendingMethod, so the first entry for a method wins
                    // and later ones are skipped; each check scans the whole set.
                    if (!this.Any(o => o.SendingMethod == sendingMethodPriority.SendingMethod))
                    {
                        Add(sendingMethodPriority);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(new List<string> { "PanelCommandsConfigurationSendingPriorityParameters.AddRange" }, ex);
                throw;
            }
        }

        internal class PanelEndpointCollectionComparer : IComparer<PanelCommandsConfigurationSendingMethodPriority>
        {

            public int Compare(PanelCommandsConfigurationSendingMethodPriority x, PanelCommandsConfigurationSendingMethodPriority y)
            {
                try
                {
                    // A null on either side compares as equal, so the set treats a null as a
                    // duplicate of any entry.
                    if (x == null || y == null)
                    {
                        return 0;
                    }

                    // Ascending order: for priorities 3 and 1, the result is positive, so the
                    // entry with priority 1 comes first.
                    int comparision = x.Priority;
                    return comparision.CompareTo(y.Priority);
                }
                catch (Exception ex)
                {
                    LogHelper.LogError(new List<string> { "PanelEndpointCollectionComparer.CompareTo" }, ex);
                    throw;
                }
            }
        }
    }
}
