/*
 * The three communication-module sets a panel information record carries: active, enabled and
 * onboard, without the combining call.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public interface IPanelInformationRecordCommunicationModules
    {
        PanelCommunicationModuleTypes ActiveCommunicationsForPanel { get; set; }
        PanelCommunicationModuleTypes EnabledCommunicationModules { get; set; }
        PanelCommunicationModuleTypes OnboardCommunicationModules { get; set; }
    }
}
