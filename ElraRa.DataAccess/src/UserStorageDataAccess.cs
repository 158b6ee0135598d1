/*
 * Stores and fetches one string per user, application id and optional panel id through stored
 * procedures. Both methods log entry and exit at debug level and swallow database errors: SaveData
 * reports them as false, and GetData as an empty string.
 */
using System;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Users;

namespace ElraRa.DataAccess
{
    public class UserStorageDataAccess : BaseDatabaseObject, IUserStorageDataManager
    {
        #region IUserStorageDataManager

        public bool SaveData(int userId, string applicationId, int? panelId, string value)
        {
            bool result = false;
            try
            {
                _logger.DebugMethodEntrance("SaveData", null, panelId, 
                                            userId, applicationId, value);

                // A null panelId is passed as is. The procedure takes user id, panel id, then
                // application id, which differs from the method's parameter order.
                DatabaseConnector.ExecuteNonQuery("uspSaveUserStorage", userId, panelId, applicationId, value);

                result = true;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "SaveData", panelId, userId, applicationId, value);
            }
            finally
            {
                // Runs on success and failure alike, so every entry log has a matching exit log.
                _logger.DebugMethodExit("SaveData", null, panelId,
                                        userId, applicationId, value);
            }

            return result;
        }

        public string GetData(int userId, string applicationId, int? panelId)
        {
            // The empty string is returned both when nothing is stored and when the call fails, so
            // callers cannot tell the two apart.
            string result = string.Empty;
            try
            {
                _logger.DebugMethodEntrance("GetData", null, panelId, 
                                            userId, applicationId);

                object value = DatabaseConnector.ExecuteScalar("uspGetUserStorage", userId, panelId, applicationId);
                if (value != null)
                {
                    // The cast throws if the scalar is not a string. The catch below logs that,
                    // and the result stays empty.
                    result = (string) value;
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "GetData", panelId, userId, applicationId);
            }
            finally
            {
                _logger.DebugMethodExit("GetData", null, panelId, 
                                        userId, applicationId);
            }

            return result;
        }

        #endregion
    }
}
