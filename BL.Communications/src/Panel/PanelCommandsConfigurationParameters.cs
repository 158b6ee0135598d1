using System.ComponentModel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace BL.Communications.Panel;

/// <summary>
/// Classe di base atta a contenere i Parameriti da passare al <b>Communications service</b> per l'invio dei Comandi ai Pannelli di Servizio.
/// </summary>
public class PanelCommandsConfigurationParameters : IPanelCommandsConfigurationParameters
{
    #region Public properties

    /// <summary>
    /// Every property here may be null, since nothing assigns a default; callers must check before
    /// use.
    /// </summary>
    private IPanelCommandsConfigurationTimeoutParametersCollection? _timeoutParameters; 

    /// <summary>
    /// La collezione di Parametri di configurazione del Transport-Layer dei Comandi apposta per la gestione del <b>Timeout</b>.<br/><br/>
    /// </summary>
    [Description("La collezione di Parametri di configurazione del Transport-Layer dei Comandi apposta per la gestione del Timeout.")]
    public IPanelCommandsConfigurationTimeoutParametersCollection? TimeoutParameters
    {
        // Returns the same collection instance that was assigned, so adding to or removing from it
        // later changes what GetFor finds.
        get => _timeoutParameters;
        set => _timeoutParameters = value;
    }
        
    /// <summary>
    /// Holds the settings for sending command packets with different priorities; it is kept apart
    /// from the timeout settings, so each can be set or left null on its own.
    /// </summary>
    private IPanelCommandsConfigurationSendingPriorityParameters? _priorityParameters;

    /// <summary>
    /// I Parametri di configurazione del Transport-Layer dei Comandi apposta per la gestione dell'invio con <b>differenziazione delle priorità</b> dei <b>Pacchetti</b> di Comando.<br/><br/>
    /// </summary>
    [Description("I Parametri di configurazione del Transport-Layer dei Comandi apposta per la gestione dell'invio con differenziazione delle priorità dei Pacchetti di comando.")]
    public IPanelCommandsConfigurationSendingPriorityParameters? PriorityParameters
    {
        get => _priorityParameters;
        set => _priorityParameters = value;
    }
        
    /// <summary>
    /// Null here means no enabled setting was supplied, which is not the same as the UDP service
    /// being switched off.
    /// </summary>
    private IUdpCommandsServiceEnabledConfiguration? _udpCommandsServiceEnabledConfiguration;

    /// <summary>
    /// La <b>configurazine dell'abilitazione del servizio</b> di gestione dei Comandi verso i Pannelli di Servizio via tecnologia <b>UDP/IP</b>.<br/><br/>
    /// </summary>
    [Description("La configuarazione dell'abilitazione del servizio di gestione dei Comandi verso i Pannelli di Servizio via tecnologia UDP/IP.")]
    public IUdpCommandsServiceEnabledConfiguration? UdpCommandsServiceEnabledConfiguration
    {
        get => _udpCommandsServiceEnabledConfiguration;
        set => _udpCommandsServiceEnabledConfiguration = value;
    }
      
    #endregion
}
