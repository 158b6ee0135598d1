namespace ElraRa.Infrastructure.Interfaces.Api
{
    /// <summary>
    /// Plain property holder mirroring IAlertCloseReason one to one.
    /// </summary>
    public class AlertCloseReason : IAlertCloseReason
    {
        public int Code { get; set; }
        public string Text { get; set; }
        public string Name { get; set; }
        public bool DescriptionMandatory { get; set; }
    }
}
