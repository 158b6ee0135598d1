/*
 * Loads the command list by calling uspGetCommands with no parameters and turning each returned
 * row into a CommandResult in row order; no rows give an empty list.
 */
using System.Collections.Generic;
using System.Data;
using ElraRa.Infrastructure.DataAccess;
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.DataAccess
{
    public class CD_CommandsDataAccess : BaseDatabaseObject
    {
        public IList<CommandResult> GetAllCommandResultList()
        {
            IList<CommandResult> commandResultList = new List<CommandResult>();

            DataTable commandResultRows = DatabaseConnector.ExecuteDataTable("uspGetCommands");

            foreach (DataRow dataRow in commandResultRows.Rows)
            {
                commandResultList.Add(CommandResult.GetCommandResultFromDataRow(dataRow));
            }

            return commandResultList;
        }

       
    }
}
