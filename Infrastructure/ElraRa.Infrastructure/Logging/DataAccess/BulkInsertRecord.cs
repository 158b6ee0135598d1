using System.Data;

namespace ElraRa.Infrastructure.Logging.DataAccess
{
    public abstract class BulkInsertRecord
    {
        /// <summary>
        /// Adds this record as one row in the column layout of the table.
        /// </summary>
        public abstract void AddRecordToTable(DataTable table);
    }
}
