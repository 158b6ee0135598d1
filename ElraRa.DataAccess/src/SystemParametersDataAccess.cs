/*
 * Reads and writes system parameters, each addressed by a parameter key, caller name and caller
 * identifier. Most operations call stored procedures through the inherited DatabaseConnector,
 * while AddOrUpdate goes through the HC_DBEntities entity context instead. Values are stored as
 * text: Update writes value.ToString(), and Load turns the text back into the requested type with
 * a TypeDescriptor converter. Failures are mostly logged and reported as a false return rather
 * than thrown, and the only shared state is the static logger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.SystemParameters;
using ElraRa.DataAccess.ADLHelpers;

namespace ElraRa.DataAccess
{
    public class SystemParametersDataAccess : BaseDatabaseObject, ISystemParametersDataManager
    {
        /// <summary>
        /// One logger serves all instances, tagged with the SystemParameters logical unit.
        /// </summary>
        private static readonly Logger Logger = new Logger(typeof(SystemParametersDataAccess), ElraRaLogicalUnit.SystemParameters);
        public SystemParametersDataAccess()
        {
        }

        /// <summary>
        /// Returns true only when the procedure yields exactly one row and its Value converts to
        /// TType. The try covers only the conversion, so an exception from the query itself
        /// propagates to the caller.
        /// </summary>
        public bool Load<TType>(SystemParameterKey key, out TType result)
        {
            using (var dataTable = DatabaseConnector.ExecuteDataTable("uspGetSystemParameter", key.ParameterKey, key.CallerName, key.CallerIdentifier))
            {
                // Assigned before the row check so the out parameter is set on every early return,
                // leaving default(TType) whenever false is returned.
                result = default(TType);
                // A missing parameter (0 rows) and an ambiguous one (2 or more rows) are both
                // treated as failure and logged as a warning.
                if (dataTable.Rows.Count != 1)
                {
                    Logger.Warn("Load", String.Format("uspGetSystemParameter returned {0} rows for key {1}", dataTable.Rows.Count, key));
                    return false;
                }

                DataRow row = dataTable.Rows[0];
                try
                {
                    // For TType int, the text "42" becomes 42, while "abc" makes the converter
                    // throw, which is logged and returns false.
                    result = Parse<TType>(row["Value"].ToString());
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Load", key);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns one SystemParameterData per row from uspGetSystemParameterByParams, or an empty
        /// list when there are none. Exceptions from the query are not caught.
        /// </summary>
        public IEnumerable<SystemParameterData> LoadDefenition(SystemParameterData systemParameterData)
        {
            var systemParameters = new List<SystemParameterData>();

            using (var dataTable = DatabaseConnector.ExecuteDataTable("uspGetSystemParameterByParams", systemParameterData.SystemParameterKey.ParameterKey, systemParameterData.SystemParameterKey.CallerName, systemParameterData.SystemParameterKey.CallerIdentifier))
            {
                if (dataTable.Rows.Count == 0)
                {
                    Logger.Info("Load", String.Format("uspGetSystemParameter returned 0 rows for key {0}", systemParameterData.SystemParameterKey));
                    return systemParameters;
                }

                foreach (DataRow row in dataTable.Rows)
                {
                    systemParameters.Add(GetSystemParameterData(row));
                }

                return systemParameters;
            }
        }

        /// <summary>
        /// Finds the stored row matching all three key parts. If none exists, it builds a new one
        /// with a fresh Guid, and only in that case are AllowDelete and DataType set. The
        /// description and value are written in both cases, and exceptions are not caught.
        /// </summary>
        public void AddOrUpdate(SystemParameterData systemParameterData)
        {
            using (var context = new HC_DBEntities())
            {
                var param = context.SystemParameters.FirstOrDefault(o => o.InstanceName == systemParameterData.SystemParameterKey.CallerName &&
                                                                o.InstanceIdentifier == systemParameterData.SystemParameterKey.CallerIdentifier &&
                                                                o.ParameterKey == systemParameterData.SystemParameterKey.ParameterKey);
                if (param == null)
                {
                    param = new ADLDbModel.SystemParameters
                    {
                        Id = Guid.NewGuid(),
                        InstanceName = systemParameterData.SystemParameterKey.CallerName,
                        InstanceIdentifier = systemParameterData.SystemParameterKey.CallerIdentifier,
                        ParameterKey = systemParameterData.SystemParameterKey.ParameterKey,
                        AllowDelete = systemParameterData.AllowDelete, 
                        DataType = systemParameterData.DataType
                    };
                }

                param.ParameterDesc = systemParameterData.ParameterDesc;
                param.Value = systemParameterData.Value;

                context.SystemParameters.AddOrUpdate(param);
                // The change is persisted here before the context is disposed at the end of the
                // using block.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Stores value.ToString(), so it round-trips through Load only when the type's converter
        /// accepts that text, for example 3 to "3" to 3. The procedure receives caller name,
        /// identifier and key in that order, unlike the read procedures, which take the key first.
        /// </summary>
        public bool Update<TType>(SystemParameterKey key, TType value)
        {
            try
            {
                DatabaseConnector.ExecuteNonQuery("uspUpdateSystemParameter", key.CallerName, key.CallerIdentifier, key.ParameterKey, value.ToString());
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "UpdateDefenition", key, value.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// The return value reports only whether the call threw. True does not mean a matching row
        /// existed.
        /// </summary>
        public bool Delete(SystemParameterKey systemParameterKey)
        {
            try
            {
                DatabaseConnector.ExecuteNonQuery("uspDeleteSystemParameter", systemParameterKey.CallerName, systemParameterKey.CallerIdentifier, systemParameterKey.ParameterKey);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DeleteSystemParameter", systemParameterKey);
                return false;
            }

            return true;
        }


        public bool Insert(SystemParameterData systemParameterData)
        {
            // Rejects a null or empty caller name, identifier, key or description, and a null
            // Value, without touching the database or logging. An empty Value string is still
            // accepted.
            if (string.IsNullOrEmpty(systemParameterData.SystemParameterKey.CallerName) || string.IsNullOrEmpty(systemParameterData.SystemParameterKey.CallerIdentifier) || string.IsNullOrEmpty(systemParameterData.SystemParameterKey.ParameterKey) || string.IsNullOrEmpty(systemParameterData.ParameterDesc) || systemParameterData.Value == null)
                return false;

            try
            {
                DatabaseConnector.ExecuteNonQuery("uspInsertSystemParameter",
                    systemParameterData.SystemParameterKey.CallerName, systemParameterData.SystemParameterKey.CallerIdentifier, systemParameterData.SystemParameterKey.ParameterKey,
                    systemParameterData.ParameterDesc, systemParameterData.Value, systemParameterData.DataType, systemParameterData.AllowDelete);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Insert", systemParameterData.SystemParameterKey, systemParameterData.ParameterDesc, systemParameterData.Value);
                return false;
            }

            return true;
        }

        private SystemParameterData GetSystemParameterData(DataRow row)
        {
            // The SystemParameterKey constructor takes the key, then the instance name, then the
            // identifier, the same order Load passes to the procedure.
            var systemParameterKey = new SystemParameterKey(row["ParameterKey"].ToString(), row["InstanceName"].ToString(), row["InstanceIdentifier"].ToString());
            var systemParameterData = new SystemParameterData
            {
                SystemParameterKey = systemParameterKey,
                ParameterDesc = row["ParameterDesc"].ToString(),
                Value = row["Value"].ToString(),
                DataType = row["DataType"].ToString(),
                AllowDelete = Convert.ToBoolean(row["AllowDelete"])
            };

            return systemParameterData;
        }

        private TType Parse<TType>(string value)
        {
            // The converter for TType parses the string, and its result is cast to TType. A parse
            // failure surfaces as an exception for the caller to handle, as Load does.
            return (TType)TypeDescriptor.GetConverter(typeof(TType)).ConvertFrom(value);
        }
    }
}
