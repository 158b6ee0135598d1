/*
 * Contract for the specific event of an alert message; it exposes only a device number.
 */
namespace ElraRa.Infrastructure.Interfaces.AdlEventModel
{
    public interface IEHCP_SPECIFIC_EVENT
    {
        int deviceNumber { get; set; }
    }
}
