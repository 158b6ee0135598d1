// Stands in for Enterprise Library Data Access Block (Microsoft.Practices.EnterpriseLibrary.Data): the Database base type.
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        protected Database(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        public abstract DbConnection CreateConnection();
    }
}
