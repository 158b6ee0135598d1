/*
 * Returns all alert interval configuration entries as a list.
 */
namespace ElraRa.Infrastructure.Interfaces.Api;

public interface IAlertFilterConfigDataAccess
{
    IList<IAlertIntervalConfig> GetAlertIntervalConfiguration();
}
