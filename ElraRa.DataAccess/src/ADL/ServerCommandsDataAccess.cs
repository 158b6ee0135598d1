/*
 * Writes and reads command and response text on PanelMessages rows identified by message code.
 * LogCommand stores outgoing command text on the first row whose MessageCode text equals
 * messageId. GetCommandResult returns the EventMessage of the row matching both panel id and code.
 * Each call opens and disposes its own context.
 */
using System;
using System.Linq;
using LORRITOR.Zeus.Core.Model;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.ServerCommands;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess.ADL
{
    public class ServerCommandsDataAccess : IServerCommandsDataAccess
    {
        /// <summary>
        /// A single static logger shared by all instances.
        /// </summary>
        private static readonly Logger Logger = new Logger(typeof(ServerCommandsDataAccess), ElraRaLogicalUnit.DataAccess);

        public void LogCommand(string commandMessage, string messageId)
        {
            using (var context = new HC_DBEntities())
            {
                // MessageCode is compared in its string form, so messageId must match that text
                // exactly for a row to be found.
                var entity = context.PanelMessages.FirstOrDefault(x => x.MessageCode.ToString() == messageId);
                if (entity != null)
                {
                    entity.CommandMessage = commandMessage;
                    context.SaveChanges();
                    return;
                }
                
                // Reached only when no row matched: nothing is saved, and both values are written
                // to the info log instead.
                Logger.Info("LogCommand",
                    $"No record found for the meeeage Id: {messageId}; commandMessage: {commandMessage} ");
            }
        }

        public string GetCommandResult(int panelAccountId, Guid commandCode)
        {
            using(var context = new HC_DBEntities())
            {
                var entity = context.PanelMessages.FirstOrDefault(o => o.Panel_ID == panelAccountId && o.MessageCode == commandCode);

                // A missing row and a row with a null EventMessage both yield an empty string, so
                // callers cannot tell the two apart.
                return entity?.EventMessage ?? string.Empty;
            }
        }
    }
}
