/*
 * Adds no members to IEHCP_DEVICES_STATUS_INFO; it only gives the same shape a separate type named
 * IT3.
 */
namespace ElraRa.Infrastructure.Interfaces.AdlEventModel
{
    public interface IEHCP_DEVICES_STATUS_INFO_IT3 : IEHCP_DEVICES_STATUS_INFO
    {
    }
}
