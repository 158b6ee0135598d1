namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    /// <summary>
    /// The ids of one command message: global, panel (hex text) and panel decimal.
    /// </summary>
    public interface IPanelCommandMessageId
    {
        Guid GuidMessageId { get; set; }
        string PanelMessageId { get; set; }
        int PanelDecMessageId { get; set; }
    }
}
