/*
 * Draws a new config set id from a SQL Server sequence. Each call opens its own connection, using
 * a connection string read from XML configuration, and logs the id it issued. Ids come from the
 * shared sequence, so every call uses up a value even if the caller then drops it.
 */
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using Microsoft.Data.SqlClient;

namespace ElraRa.Infrastructure.Interfaces.Services;

/// <summary>Issues config set ids from the HC_DB sequence SqActvtScenario, which also numbers the panels' scenario config sets.</summary>
public class RulesConfigsetProvider : IRulesConfigsetProvider
{
    private readonly Logger _logger = new(typeof(RulesConfigsetProvider), ElraRaLogicalUnit.Analytics);

    public int GetNewConfigSetId()
    {
        var connectionString = ConfigurationReaderHandler.Instance.GetValue<string>(EnvironmentVariableTypesEnum.Application, string.Empty, ConfigurationProviderTypesEnum.Xml);
        // The using declarations dispose the command and connection when the method returns, also
        // when an exception is thrown.
        using var connection = new SqlConnection(connectionString);
        using var command = new SqlCommand("SELECT NEXT VALUE FOR SqActvtScenario", connection);
        connection.Open();
        // If the sequence yields a value above Int32.MaxValue, Convert.ToInt32 throws
        // OverflowException instead of wrapping.
        var configSetId = Convert.ToInt32(command.ExecuteScalar());
        _logger.Info(nameof(GetNewConfigSetId), configSetId);
        return configSetId;
    }
}
