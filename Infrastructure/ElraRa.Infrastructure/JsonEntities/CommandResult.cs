/*
 * Turns a DataRow into a CommandResult through DataRowMapper.Map, the only member of the class.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.JsonEntities
{
    public class CommandResult
    {
        public static CommandResult GetCommandResultFromDataRow(DataRow row) => DataRowMapper.Map<CommandResult>(row);
    }
}
