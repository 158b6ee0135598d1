namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// A command's outcome with the message code reserved for it.
    /// </summary>
    public class StatusResultWithCommandDetails : StatusResult
    {
        public string MessageCode { get; set; }
    }
}
