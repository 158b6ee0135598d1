using ElraRa.Infrastructure.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace ElraRa.Infrastructure.DataAccess
{
    /// <summary>
    /// Gives a connector for a connection string read by its name from the settings; null when it is not set.
    /// </summary>
    public class DatabaseManager
    {
        public IDatabaseConnector GetDataBaseConnector(string connectionStringName)
        {
            var connectionString = ConfigurationReaderHandler.Instance.GetValue<string>(connectionStringName, null, ConfigurationProviderTypesEnum.Xml);
            return string.IsNullOrEmpty(connectionString) ? null : new DatabaseConnector(new SqlDatabase(connectionString));
        }
    }
}
