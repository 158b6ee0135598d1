/*
 * Runs SQL Server stored procedures for a row count, an output value, a scalar, a reader, a table
 * or a data set. Each call gets a new open connection and a bound command from
 * GetStoredProcCommand. Each Execute method disposes that connection when it is done, except
 * ExecuteReader, which hands the connection to the reader it returns.
 */
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ElraRa.Infrastructure.DataAccess
{
    /// <summary>
    /// Stored procedures over SqlClient. A procedure's parameters are read from the server once per
    /// connection string and procedure, and the values are bound to them in order as parameters.
    /// </summary>
    public class DatabaseConnector : IDatabaseConnector
    {
        /// <summary>
        /// Static and keyed by connection string and procedure name, e.g. "cs|MyProc". Entries are
        /// never removed, so a procedure changed on the server keeps its first discovered
        /// parameters until the process restarts.
        /// </summary>
        private static readonly ConcurrentDictionary<string, SqlParameter[]> ParameterCache = new ConcurrentDictionary<string, SqlParameter[]>();
        private readonly Database _database;

        public DatabaseConnector(Database database)
        {
            _database = database;
        }

        public DbConnection CreateConnection()
        {
            return _database.CreateConnection();
        }

        public int ExecuteNonQuery(string storedProcedureName, params object[] parameterValues)
        {
            using var command = GetStoredProcCommand(storedProcedureName, parameterValues);
            // Disposing the command does not close its connection, so the connection has its own
            // using.
            using (command.Connection)
            {
                return command.ExecuteNonQuery();
            }
        }

        public T ExecuteNonQuery<T>(string storedProcedureName, string outputParameterName, params object[] parameterValues)
        {
            using var command = GetStoredProcCommand(storedProcedureName, parameterValues);
            using (command.Connection)
            {
                command.ExecuteNonQuery();
                // Derived parameter names carry an @ prefix, so "Total" and "@Total" both look up
                // "@Total".
                var name = outputParameterName.StartsWith('@') ? outputParameterName : "@" + outputParameterName;
                // Read after execution, since output values are filled in only once the procedure
                // has run.
                return (T)command.Parameters[name].Value;
            }
        }

        public object ExecuteScalar(string storedProcedureName, params object[] parameterValues)
        {
            using var command = GetStoredProcCommand(storedProcedureName, parameterValues);
            using (command.Connection)
            {
                return command.ExecuteScalar();
            }
        }

        public IDataReader ExecuteReader(string storedProcedureName, params object[] parameterValues)
        {
            using var command = GetStoredProcCommand(storedProcedureName, parameterValues);
            try
            {
                // CloseConnection gives the connection to the reader; the caller must dispose the
                // reader to free it, since disposing the command does not.
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If the reader is never created, nothing else owns the connection, so it is freed
                // here.
                command.Connection.Dispose();
                throw;
            }
        }

        public DataTable ExecuteDataTable(string storedProcedureName, params object[] parameterValues)
        {
            using var dataSet = ExecuteDataSet(storedProcedureName, parameterValues);
            var table = dataSet.Tables.Count > 0 ? dataSet.Tables[0] : new DataTable();
            // Detaching the table lets it outlive the data set that the using disposes on return.
            dataSet.Tables.Remove(table);
            return table;
        }

        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            using var command = GetStoredProcCommand(storedProcedureName, parameterValues);
            using (command.Connection)
            using (var adapter = new SqlDataAdapter(command))
            {
                var dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        /// <summary>
        /// An open connection and the procedure's command with the values bound to its parameters.
        /// </summary>
        public SqlCommand GetStoredProcCommand(string storedProcedureName, params object[] parameterValues)
        {
            var connection = (SqlConnection)_database.CreateConnection();
            try
            {
                // Opened first because DeriveParameters needs an open connection on a cache miss.
                connection.Open();
                var command = new SqlCommand(storedProcedureName, connection) { CommandType = CommandType.StoredProcedure };
                // Concurrent first calls for one key may each derive parameters from the server;
                // only one result is kept.
                var parameters = ParameterCache.GetOrAdd(_database.ConnectionString + "|" + storedProcedureName, _ => DiscoverParameters(command));
                // Clones are attached because a SqlParameter can belong to only one collection;
                // the cached array itself is never attached.
                command.Parameters.AddRange(parameters.Select(p => (SqlParameter)((ICloneable)p).Clone()).ToArray());
                AssignParameters(command, parameterValues);
                return command;
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Binds the values in order to the command's parameters, the return value left out; null is sent as DBNull.
        /// </summary>
        public static void AssignParameters(SqlCommand command, object[] parameterValues)
        {
            // The return value that DeriveParameters adds is skipped. Output parameters still take
            // a position, so values follow declaration order.
            var parameters = command.Parameters.Cast<SqlParameter>().Where(p => p.Direction != ParameterDirection.ReturnValue).ToList();
            // A single null argument arrives in a params array as a null array; this turns it back
            // into one null value.
            parameterValues ??= new object[] { null };
            if (parameters.Count != parameterValues.Length)
            {
                throw new InvalidOperationException($"{command.CommandText} takes {parameters.Count} parameters, {parameterValues.Length} values were given");
            }

            for (var i = 0; i < parameters.Count; i++)
            {
                parameters[i].Value = parameterValues[i] ?? DBNull.Value;
            }
        }

        private static SqlParameter[] DiscoverParameters(SqlCommand command)
        {
            SqlCommandBuilder.DeriveParameters(command);
            var parameters = command.Parameters.Cast<SqlParameter>().ToArray();
            // Without clearing, this command would hold both these parameters and the clones added
            // after it.
            command.Parameters.Clear();
            return parameters;
        }
    }
}
