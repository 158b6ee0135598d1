// Stands in for Enterprise Library Data Access Block (Microsoft.Practices.EnterpriseLibrary.Data.Sql): SqlDatabase over Microsoft.Data.SqlClient.
using System.Data.Common;
using Microsoft.Data.SqlClient;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString)
            : base(connectionString)
        {
        }

        public override DbConnection CreateConnection()
        {
            return new SqlConnection(ConnectionString);
        }
    }
}
