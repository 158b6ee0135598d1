/*
 * The timeout settings for all sending methods, with a lookup that returns the entry for one
 * method type.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public interface IPanelCommandsConfigurationTimeoutParametersCollection : ICollection<IPanelCommandsConfigurationTimeoutParameters>
    {
        IPanelCommandsConfigurationTimeoutParameters GetFor(PanelCommandsConfigurationSendingMethodTypesEnum sendingMethodType);
    }
}
