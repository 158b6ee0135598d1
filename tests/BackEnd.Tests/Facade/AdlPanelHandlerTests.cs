using System.Data;
using System.Reflection;
using BackEndHost;
using ElraRa.Infrastructure.DataAccess;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.JsonEntities;
using LORRITOR.API.Service.Facade;
using Xunit;

namespace BackEnd.Tests.Facade
{
    /// <summary>
    /// The panel handler as the Host joins it sends the time-zone command through the facade, which reads the panel's DTMF
    /// code and reserves a message code (SQL Server: a stand-in connector, handed to each facade the container creates), to
    /// the sending handler: a stand-in answering as 001's does, Ok when the panel executed the command, Timeout when no
    /// reply came.
    /// </summary>
    public class AdlPanelHandlerTests
    {
        [Theory]
        [InlineData(ResponseCode.Ok, ResponseCode.Success)]
        [InlineData(ResponseCode.Timeout, ResponseCode.Failure)]
        public void TimeZoneCommandExecutedByThePanelSucceedsAndATimeoutFails(ResponseCode answer, ResponseCode result)
        {
            Program.CreateHost();
            var sent = new List<string>();
            Fake<IPanelCommandSendingHandler>.Use((name, args) =>
            {
                sent.Add(((IPanelCommandMessage)args[1]).PanelCommand.ToPanelMessage());
                return new SendCommandToPanelResultDto(answer);
            });
            var connector = Fake<IDatabaseConnector>.Of((name, args) => (string)args[0] == "uspWS_GetPanelDtmfCode" ? 12 : (object)MessageCode());
            var connectorField = typeof(CommandsExecutor).GetField("_databaseConnector", BindingFlags.NonPublic | BindingFlags.Instance);
            IocManager.Instance.Container.Kernel.ComponentCreated += (_, instance) => { if (instance is CommandsExecutor) connectorField.SetValue(instance, connector); };
            var timeZone = new PanelTimeZoneData { Id = 10, TimeZoneOffSet = 120, DayLightSavingOffSet = 60, SwitchDate = new DateTime(2030, 3, 31, 2, 0, 0) };

            Assert.Equal(result, IocManager.Instance.Resolve<IAdlPanelHandler>().TimeZoneCommandSet(timeZone, "12345", 5, 12345, true));
            Assert.Matches(@"\*0012TZ000A0078003C0005.*#01A!", Assert.Single(sent));
        }

        private static IDataReader MessageCode()
        {
            var table = new DataTable();
            table.Columns.Add("PanelMessageId");
            table.Columns.Add("GuidMessageId");
            table.Rows.Add("26", Guid.NewGuid().ToString());
            return table.CreateDataReader();
        }
    }
}
