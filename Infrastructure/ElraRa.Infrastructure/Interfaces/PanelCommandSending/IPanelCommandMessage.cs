namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    /// <summary>
    /// A message that carries one panel command.
    /// </summary>
    public interface IPanelCommandMessage
    {
        IPanelCommand PanelCommand { get; }
        byte[] Serialize();
    }
}
