/*
 * Stored-procedure calls that DatabaseManager.GetDataBaseConnector hands out over an Enterprise
 * Library SqlDatabase; that method gives null when the named connection string is unset or empty,
 * so callers check for null before calling any of these.
 */
using System.Data;

namespace ElraRa.Infrastructure.DataAccess
{
    /// <summary>
    /// Runs stored procedures; the values are bound, in order, to the procedure's parameters.
    /// </summary>
    public interface IDatabaseConnector
    {
        int ExecuteNonQuery(string storedProcedureName, params object[] parameterValues);

        T ExecuteNonQuery<T>(string storedProcedureName, string outputParameterName, params object[] parameterValues);

        object ExecuteScalar(string storedProcedureName, params object[] parameterValues);

        IDataReader ExecuteReader(string storedProcedureName, params object[] parameterValues);

        DataTable ExecuteDataTable(string storedProcedureName, params object[] parameterValues);

        DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues);
    }
}
