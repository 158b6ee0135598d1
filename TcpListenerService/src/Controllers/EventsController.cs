/*
 * Accepts plain-text event messages by HTTP POST, passes each one to an events handler and returns
 * the handler's acknowledgement with a 200. When the handler reports a non-immediate command id,
 * that id is marked as sent in the command cache before the reply. Any exception is logged and
 * answered with a generic 500.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Text;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace TcpListenerService.Controllers
{
    /// <summary>
    /// Mapped at "ehcp/events".
    /// </summary>
    [Route("ehcp/[controller]")]
    [ApiController]
    public class EventsController : ControllerBase
    {
        protected readonly Logger Logger = new Logger(typeof(TcpListenerServer), ElraRaLogicalUnit.TCPServiceListener);
        protected EventsHandler eventsHandler = new EventsHandler();

        [HttpGet]
        public IActionResult Get()
        {
            // Fixed reply that only shows the endpoint is reachable.
            return Ok("Test!");
        }

        [HttpPost]
        [Consumes("text/plain")]
        public async Task<IActionResult> Post()
        {
            // Filled by the handler's out parameter; null means no cached command needs marking.
            int? nonimmeidateCommandId;

            try
            {
                // Read the raw text message from the request body
                using (StreamReader reader = new StreamReader(HttpContext.Request.Body, Encoding.UTF8))
                {
                    var stringEventMessage = await reader.ReadToEndAsync();
                    // Each message gets a fresh Guid, and the SSL flag comes from whether this
                    // request arrived over HTTPS.
                    var ackResponse = eventsHandler.HandleIncomingEvent(stringEventMessage, Guid.NewGuid(), isSsl: HttpContext.Request.IsHttps, out nonimmeidateCommandId);
                    if (nonimmeidateCommandId.HasValue)
                    {
                        // If this call throws, the client gets a 500 even though the event was
                        // already handled.
                        NonImmediateCommandCache.SetNonImmediateCommandToSent(nonimmeidateCommandId.Value);
                    }
                    return Ok(ackResponse);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"{nameof(EventsController)}.{nameof(Post)}");
                // The client receives only a generic message; the details go to the log.
                return StatusCode(StatusCodes.Status500InternalServerError, "Internal server error");
            }
        }
    }
}
