/*
 * Reads the database server's clock, both local and UTC, through GETDATE and GETUTCDATE. The
 * single-value methods go through GetFirstFromQuery with a new context on each call.
 * GetDbTimeAndDbUtcTime selects both values in one query, so they come from the same statement.
 * Any value that fails to parse ends up as DateTime.MinValue.
 */
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Extenders;
using ElraRa.Infrastructure.Interfaces.Helpers;
using System;
using Microsoft.EntityFrameworkCore;

namespace ElraRa.DataAccess.ADLHelpers
{
    public class DateTimeProviderDataAccess : IDateTimeProviderDataAccess
    {
        public DateTime GetDbTime()
        {
            using (var context = new HC_DBEntities())
            {
                DateTime result = default(DateTime);
                context.GetFirstFromQuery(ref result, "SELECT GETDATE() as ServerTime");
                return result;
            }
        }

        public DateTime GetDbUtcTime()
        {
            using (var context = new HC_DBEntities())
            {
                DateTime result = default(DateTime);
                context.GetFirstFromQuery(ref result, "SELECT GETUTCDATE() as ServerUtcTime");
                return result;
            }
        }

        public DateTimeProviderDataAccessDto GetDbTimeAndDbUtcTime()
        {
            var dtpDto = new DateTimeProviderDataAccessDto();
            using (var context = new HC_DBEntities())
            {
                using (var connection = context.Database.GetDbConnection())
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT GETDATE() as ServerTime ,GETUTCDATE() as ServerUtcTime";
                        connection.Open();
                        using (var reader = command.ExecuteReader())
                        {
                            // With no row the DTO keeps its default times.
                            if (reader.HasRows && reader.Read())
                            {
                                DateTime temp;

                                // Each column is turned into text and parsed back; a failed
                                // TryParse sets temp to DateTime.MinValue, so each field reflects
                                // only its own parse.
                                DateTime.TryParse(reader.GetValue(0).ToString(), out temp);

                                dtpDto.ServerTime = temp;

                                DateTime.TryParse(reader.GetValue(1).ToString(), out temp);

                                dtpDto.ServerUtcTime = temp;
                            }
                        }
                    }
                }
            }
            return dtpDto;
        }
    }
}
