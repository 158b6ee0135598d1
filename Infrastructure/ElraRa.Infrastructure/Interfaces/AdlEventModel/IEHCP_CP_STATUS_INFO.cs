/*
 * Contract that wraps one IEHCP_CP_STATUS_LOG in its CpStatusLog property.
 */
namespace ElraRa.Infrastructure.Interfaces.AdlEventModel
{
    public interface IEHCP_CP_STATUS_INFO
    {
        IEHCP_CP_STATUS_LOG CpStatusLog { get; set; }
    }
}
