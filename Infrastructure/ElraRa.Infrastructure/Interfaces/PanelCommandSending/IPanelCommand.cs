namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    /// <summary>
    /// A command that can be sent to a panel as text.
    /// </summary>
    public interface IPanelCommand
    {
        string ToPanelMessage();
        void Validate();
        byte[] Serialize();
    }
}
