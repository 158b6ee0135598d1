/*
 * Reads the list of event codes that change state for one protocol, logging entry and exit around
 * the stored-procedure call. The logger and connector are inherited from BaseDatabaseObject.
 */
using System;
using System.Data;
using System.Linq;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess
{
    public class MessageDataAccess : BaseDatabaseObject
    {
        public System.Collections.Generic.IList<EventCode> GetStateChangingMessageCodes(LORRITOR.Bumblebee.Events.ProtocolType protocol)
        {
            try
            {
                _logger.DebugMethodEntrance("GetStateChangingMessageCodes", protocol);

                // The protocol is passed as its int value; each row's MessageCode column is parsed
                // as Int32 and cast to EventCode.
                var listClass = DatabaseConnector.ExecuteDataTable("uspGetStateChangingMessageCodes", (int)protocol).Rows.Cast<DataRow>().Select(eventCode => (EventCode)(int)eventCode["MessageCode"].ParseDbType(DbType.Int32)).ToList();

                return listClass;
            }
            finally
            {
                // Sits in finally, so the exit is logged even when the query or parsing throws.
                _logger.DebugMethodExit("GetStateChangingMessageCodes", protocol);
            }
        }
    }
}
