/*
 * A bool result paired with the response code of the call.
 */
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.Infrastructure.Entites
{
    public class BooleanResult
    {
        public bool Value { get; set; }
        public ResponseCode Response { get; set; }
    }
}
