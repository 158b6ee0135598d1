/*
 * Builds a command whose parameter collection has the shape parameter discovery gives (return
 * value first, two inputs, then an input-output), and checks how
 * DatabaseConnector.AssignParameters fills it from a plain value array. One test checks positional
 * binding and null handling; the other checks that a count mismatch throws.
 */
using System.Data;
using ElraRa.Infrastructure.DataAccess;
using Microsoft.Data.SqlClient;
using Xunit;

namespace BackEnd.Tests.DataAccess
{
    /// <summary>
    /// A stored-procedure call binds its values, in order, to the procedure's parameters as the server describes them.
    /// </summary>
    public class DatabaseConnectorTests
    {
        /// <summary>
        /// The return-value slot comes first, so the three caller values are expected to land on
        /// the three parameters after it, including the input-output one.
        /// </summary>
        private static SqlCommand DiscoveredCommand()
        {
            var command = new SqlCommand("uspGetPanelLastConnectTime") { CommandType = CommandType.StoredProcedure };
            command.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });
            command.Parameters.Add(new SqlParameter("@panelId", SqlDbType.Int));
            command.Parameters.Add(new SqlParameter("@maxIdleSeconds", SqlDbType.Int));
            command.Parameters.Add(new SqlParameter("@isConnected", SqlDbType.Bit) { Direction = ParameterDirection.InputOutput });
            return command;
        }

        [Fact]
        public void ValuesAreBoundInOrderAsParameters()
        {
            using var command = DiscoveredCommand();

            // Three values for three bindable parameters; the null is expected to come out as
            // DBNull.Value.
            DatabaseConnector.AssignParameters(command, new object[] { 7, 300, null });

            Assert.Equal(CommandType.StoredProcedure, command.CommandType);
            // Skip(1) leaves out the return value: 7, 300 and null go to @panelId, @maxIdleSeconds
            // and @isConnected in that order.
            Assert.Equal(new object[] { 7, 300, DBNull.Value }, command.Parameters.Cast<SqlParameter>().Skip(1).Select(p => p.Value));
            Assert.Null(command.Parameters["@RETURN_VALUE"].Value);
        }

        [Fact]
        public void WrongNumberOfValuesIsRefused()
        {
            using var command = DiscoveredCommand();

            // One value against three bindable parameters must throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => DatabaseConnector.AssignParameters(command, new object[] { 7 }));
        }
    }
}
