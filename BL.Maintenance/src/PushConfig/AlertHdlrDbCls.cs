/*
 * Runs ad hoc SQL against a SQL Server database for the push-config code. Each instance opens one
 * connection in its constructor. UpdateTbl and GetId build a statement by joining the caller's
 * table, column and condition strings, run it on a command they create, then dispose that command.
 * Callers wrap an instance in a using block so Dispose releases the connection. Failures are
 * logged or swallowed rather than thrown, so a failed open or query shows up only as a zero result
 * or a missing update.
 */
using System;
using System.Data.SqlClient;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace BL.Maintenance.PushConfig
{
    #region AlertHdlrDbCls Def
    //================================= AlertHdlrDbCls =======================
    public class AlertHdlrDbCls : IDisposable
    {
        private readonly Logger logger = new Logger(typeof(AlertHdlrDbCls), ElraRaLogicalUnit.BLPushMaintenance);

        /// <summary>
        /// Static flag shared by all instances; it is set after the constructor logs the connection
        /// string, so later instances skip that log line.
        /// </summary>
        private static bool dbConnectionStringReported = false;
        /// <summary>
        /// Read once, when the class is first used, from the environment-variable configuration
        /// provider; every instance connects with it.
        /// </summary>
        public static readonly string CONCT_STR = ConfigurationReaderHandler.Instance
                                                         .GetValue<string>(EnvironmentVariableTypesEnum.Application, string.Empty, ConfigurationProviderTypesEnum.EnvironmentVariable);
        private SqlConnection DbConnection = null;
        private SqlCommand DbCommand = null, insertCommand = null;


        //---------------------------------------------------------------------
        public AlertHdlrDbCls() // constructor
        {
            // connecting to a Local DB
            try
            {
                if (!dbConnectionStringReported)
                {
                    logger.Info("DB Connection String: " + ConnectionStringForLog());
                    dbConnectionStringReported = true;
                }

                // An open failure is caught below and only logged, so the instance is still
                // returned; later queries then fail inside their own try blocks, giving 0 from
                // GetId and no change from UpdateTbl.
                DbConnection = new SqlConnection(CONCT_STR);
                DbConnection.Open();
            }
            catch (Exception e)
            {
                logger.Error(e, "Exception opening DB. Connection String = " + ConnectionStringForLog());
            }
        }

        //---------------------------------------------------------------------
        private static string ConnectionStringForLog()
        {
            try
            {
                // Parses the connection string so the password can be masked before logging; if
                // parsing throws, an empty string is logged instead.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(CONCT_STR);
                if (!string.IsNullOrEmpty(builder.Password))
                    builder.Password = "*****";
                return builder.ConnectionString;
            }
            catch
            {
                return string.Empty;
            }
        }

        //---------------------------------------------------------------------
        public void Dispose()
        {
            try
            {
                if (DbCommand != null)
                {
                    DbCommand.Dispose();
                    DbCommand = null;
                }

                if (insertCommand != null)
                {
                    insertCommand.Dispose();
                    insertCommand = null;
                }

                // The connection is disposed only when it is open; in any other state just a
                // warning with the current state is logged, and any exception here is swallowed.
                if (DbConnection.State == System.Data.ConnectionState.Open)
                {
                    DbConnection.Dispose();
                }
                else
                {
                    logger.Warn("trying to close a connection not in Opened state....Maybe I left the connection open. Current status:" + DbConnection.State.ToString(), true);
                }
            }
            catch
            { }
        }

        //---------------------------------------------------------------------------
        public void UpdateTbl(String TableName, String ColNmsAndVal, String sCondition)
        {
            try
            {
                if (DbCommand is null)
                    DbCommand = DbConnection.CreateCommand();
                // An empty condition leaves the statement without a WHERE clause; for example
                // ("T", "a=1", "b=2") runs "UPDATE T SET a=1 where b=2".
                if (sCondition != "")
                    sCondition = " where " + sCondition;
                DbCommand.CommandText = "UPDATE " + TableName + " SET " + ColNmsAndVal + sCondition;
                // The command is disposed after each statement on both paths and errors are
                // swallowed, so the caller cannot tell whether the update ran.
                DbCommand.ExecuteNonQuery();
                if (DbCommand != null)
                {
                    DbCommand.Dispose();
                    DbCommand = null;
                }
            }
            catch (Exception)
            {
                if (DbCommand != null)
                {
                    DbCommand.Dispose();
                    DbCommand = null;
                }
            }
        }

        //--------------------------------------------------------------
        public int GetId(String TableName, String ColumnInt, String sCondition)
        {
            int iRes = 0;
            SqlDataReader ornekReader = null;
            try
            {
                if (sCondition != "")
                    sCondition = " where " + sCondition;
                DbCommand = DbConnection.CreateCommand();
                // For example ("T", "col", "x=5") runs "Select col From T where x=5".
                DbCommand.CommandText = "Select " + ColumnInt + " From " + TableName + sCondition;

                ornekReader = DbCommand.ExecuteReader();
                // Only the first row's first column is read, as a 32-bit integer; no row, a NULL
                // value or any exception all give 0, so 0 means both "not found" and "failed".
                if (ornekReader.Read() && !ornekReader.IsDBNull(0))
                {
                    iRes = ornekReader.GetInt32(0);
                }
                if (DbCommand != null)
                {
                    DbCommand.Dispose();
                    DbCommand = null;
                }
                if (ornekReader != null)
                {
                    ornekReader.Close();
                }
            }
            catch (Exception)
            {
                if (DbCommand != null)
                {
                    DbCommand.Dispose();
                    DbCommand = null;
                }
                if (ornekReader != null)
                    ornekReader.Close();
                return 0;
            }
            return iRes;
        }
    #endregion AlertHdlrDbCls ENG
    //-----------------------------------------------------


    }
}
