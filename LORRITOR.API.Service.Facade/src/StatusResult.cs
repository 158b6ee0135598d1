using ElraRa.Infrastructure.JsonEntities;

namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// The outcome of a panel command: the response code and the panel status.
    /// </summary>
    public class StatusResult
    {
        public ResponseCode Response { get; set; }

        public SystemStatus Value { get; set; }

        public static StatusResult FromStatusResultWithCommandDetails(StatusResultWithCommandDetails result)
        {
            return new StatusResult { Response = result.Response, Value = result.Value };
        }
    }
}
