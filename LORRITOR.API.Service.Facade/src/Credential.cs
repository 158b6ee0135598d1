namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// What a caller signs in with; no panel id checks the user alone.
    /// </summary>
    public class Credential
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public string PinCode { get; set; }

        public int? PanelId { get; set; }
    }
}
