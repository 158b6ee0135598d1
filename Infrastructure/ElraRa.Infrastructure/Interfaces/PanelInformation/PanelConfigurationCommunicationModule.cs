using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public class PanelConfigurationCommunicationModule : IPanelConfigurationCommunicationModule
    {
        public PanelCommunicationModuleTypes OnboardCommunicationModules { get; set; }
        public PanelCommunicationModuleTypes EnabledCommunicationModules { get; set; }
        public PanelCommunicationModuleTypes ActiveCommunicationsForPanel { get; set; }

        /// <summary>The modules the panel has on board and enabled, plus those it reports active (the STUN links).</summary>
        public PanelCommunicationModuleTypes GetCurrentlyWorkingCommunicationModules()
        {
            return (OnboardCommunicationModules & EnabledCommunicationModules) | ActiveCommunicationsForPanel;
        }
    }
}
