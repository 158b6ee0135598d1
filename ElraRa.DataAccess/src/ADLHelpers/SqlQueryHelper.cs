using ElraRa.DataAccess.ADLDbModel;
using System;
using Microsoft.EntityFrameworkCore;

namespace ElraRa.DataAccess.ADLHelpers
{
    public static class SqlQueryHelper
    {
        /// <summary>
        /// Runs the query and parses only the first column of the first row into dt; if parsing
        /// fails, dt becomes DateTime.MinValue.
        /// </summary>
        public static void GetFirstFromQuery(this HC_DBEntities context, ref DateTime dt, string sqlQuery)
        {
            // Disposing this connection ends its use by the context, so the context should be
            // discarded after the call.
            using (var connection = context.Database.GetDbConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sqlQuery;
                    // A NULL or empty result makes ExecuteScalar return DBNull or null, and dt
                    // then becomes DateTime.MinValue.
                    DateTime.TryParse(command.ExecuteScalar()?.ToString(), out dt);
                }
            }
        }
    }
}
