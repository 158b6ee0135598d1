using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace BL.Communications.Panel;

/// <summary>
/// Una collezione (<see langword="class"/>) di parametri legati ai <b>Timeout</b> nell'invio dei Comandi verso un Pannelo (Pannelli).
/// </summary>
public class PanelCommandsConfigurationTimeoutParametersCollection
: List<IPanelCommandsConfigurationTimeoutParameters>, IPanelCommandsConfigurationTimeoutParametersCollection
{
    /// <summary>
    /// Returns the first entry whose SendingMethodType matches, so when duplicates exist the
    /// earlier one in list order wins; returns null when none matches or the list is empty.
    /// </summary>
    public IPanelCommandsConfigurationTimeoutParameters? GetFor(PanelCommandsConfigurationSendingMethodTypesEnum sendingMethodType)
    {
        IPanelCommandsConfigurationTimeoutParameters? result = null!;

        result = this.FirstOrDefault(o => o.SendingMethodType == sendingMethodType);

        return result;
    }
}
