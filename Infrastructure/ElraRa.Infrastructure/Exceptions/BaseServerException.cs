using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.Infrastructure.Exceptions
{
    /// <summary>
    /// A server failure that stops the operation (for example a missing setting at start-up).
    /// </summary>
    public class BaseServerException : Exception
    {
        public BaseServerException()
        {
        }

        public BaseServerException(string message) : base(message)
        {
        }

        public ResponseCode Response { get; set; }

        public string AdditionalDetails { get; set; }
    }
}
