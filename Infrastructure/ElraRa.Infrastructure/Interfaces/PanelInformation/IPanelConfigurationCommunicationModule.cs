/*
 * The three communication-module sets a panel reports, plus a call that derives which modules work
 * now.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public interface IPanelConfigurationCommunicationModule
    {
        PanelCommunicationModuleTypes OnboardCommunicationModules { get; set; }
        PanelCommunicationModuleTypes EnabledCommunicationModules { get; set; }
        PanelCommunicationModuleTypes ActiveCommunicationsForPanel { get; set; }
        /// <summary>
        /// The shown implementation returns (Onboard &amp; Enabled) | Active, so onboard A,B,
        /// enabled B,C and active D give B,D.
        /// </summary>
        PanelCommunicationModuleTypes GetCurrentlyWorkingCommunicationModules();
    }
}
