using System.Data;
using System.Reflection;
using BL.Credentials;
using ElraRa.Infrastructure.DataAccess;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Security;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Security;
using LORRITOR.API.Service.Facade;
using Xunit;

namespace BackEnd.Tests.Facade
{
    /// <summary>
    /// The facade checks credentials, reserves a message code (SQL Server: a stand-in connector) and sends the command
    /// it built with the panel's protocol to the sending handler (a stand-in that records it).
    /// </summary>
    public class CommandsExecutorTests
    {
        private const int PanelId = 12345;
        private static readonly Guid MessageGuid = Guid.NewGuid();
        private readonly List<(string Procedure, object[] Values)> _calls = new();
        private readonly List<string> _sent = new();

        public CommandsExecutorTests()
        {
            IocManager.Instance.Reset();
            IocManager.Instance.RegisterType(typeof(ISecurityTokenHandler), typeof(SecurityTokenHandler));
            IocManager.Instance.RegisterType(typeof(ICredentialsValidator), typeof(CredentialsValidator));
            IocManager.Instance.RegisterInstance<IPanelCommandSendingHandler>(Fake<IPanelCommandSendingHandler>.Of((name, args) =>
            {
                _sent.Add(((IPanelCommandMessage)args[1]).PanelCommand.ToPanelMessage());
                return new SendCommandToPanelResultDto(ResponseCode.Success);
            }));
        }

        [Fact]
        public void WrongPasswordIsRefusedBeforeAnythingIsSent()
        {
            var user = Fake<INonResidentAdlUser>.Of((name, args) => name switch
            {
                "get_Password" => new SecurityTokenHandler().EncryptPassword("right"),
                "get_Role" => AdlUserRolesEnum.User,
                _ => null
            });
            IocManager.Instance.RegisterInstance<IADLUserDataAccess>(Fake<IADLUserDataAccess>.Of((name, args) => user));
            IocManager.Instance.RegisterInstance(Fake<IPasswordHistoryHandler>.Of((name, args) => null));
            IocManager.Instance.RegisterInstance(Fake<IPasswordPolicyHandler>.Of((name, args) => null));
            IocManager.Instance.RegisterType(typeof(ICredentialsValidator), typeof(ADLCredentialsValidator), "ADLCredentialsValidator");

            var result = Executor().Arm("a@b.c", "wrong", "", PanelId, "1", "0", CommunicationChannelType.TcpService, null, "0");

            Assert.Equal(ResponseCode.InvalidPassword, result.Response);
            Assert.Empty(_calls);
            Assert.Empty(_sent);
        }

        [Fact]
        public void ArmReachesTheSendingHandlerAsEhcpTextWithItsMessageCode()
        {
            IocManager.Instance.RegisterInstance<ICredentialsValidator>(Fake<ICredentialsValidator>.Of((name, args) => new CredentialsValidationResult
            {
                UserId = 7,
                Panel = { Id = PanelId, DtmfCode = 1234, PanelProtocolType = ProtocolType.ICP2 }
            }), "ADLCredentialsValidator");

            var result = Executor().Arm("a@b.c", "right", "", PanelId, "1", "0", CommunicationChannelType.TcpService, null, "0");

            Assert.Equal(ResponseCode.Success, result.Response);
            Assert.Equal(MessageGuid.ToString(), ((StatusResultWithCommandDetails)result).MessageCode);
            Assert.Equal(new object[] { PanelId, "7", "1" }, _calls.Single().Values);
            Assert.Matches(@"^EHCP[0-9A-F]{3}00000001A000012345000\d{12}P\*123411#01A![0-9A-F]{4}$", _sent.Single());
        }

        [Fact]
        public void BackOfficeCommandReadsTheDtmfCodeAndBuildsEhcpText()
        {
            var result = Executor().SendEventsLog(PanelId, null, CommunicationChannelType.TcpService);

            Assert.Equal(ResponseCode.Success, result.Response);
            Assert.Equal(new[] { "uspWS_GetPanelDtmfCode", "uspWS_GetNewMessageCode" }, _calls.Select(c => c.Procedure));
            Assert.Equal(new object[] { PanelId, "0", "0" }, _calls[1].Values);
            Assert.Matches(@"^EHCP[0-9A-F]{3}000000[0-9A-F]{3}000012345000\d{12}P\*0012LS#01A![0-9A-F]{4}$", _sent.Single());
        }

        [Fact]
        public void PanelHandlerSendsTheTimeZoneCommandAndReportsFailureOtherwise()
        {
            IocManager.Instance.RegisterInstance<IFacadeCommandsExecutor>(Executor());
            var handler = new AdlPanelHandler(null);
            var timeZone = new PanelTimeZoneData { Id = 10, TimeZoneOffSet = 120, DayLightSavingOffSet = 60, SwitchDate = new DateTime(2030, 3, 31, 2, 0, 0) };

            Assert.Equal(ResponseCode.Success, handler.TimeZoneCommandSet(timeZone, PanelId.ToString(), 5, PanelId, false));
            Assert.Matches(@"\*0012TZ000A0078003C0005.*#01A!", _sent.Single());

            _messageCodeFound = false;
            Assert.Equal(ResponseCode.Failure, handler.TimeZoneCommandSet(timeZone, PanelId.ToString(), 5, PanelId, true));
            Assert.Single(_sent);
        }

        private bool _messageCodeFound = true;

        private CommandsExecutor Executor()
        {
            var executor = new CommandsExecutor();
            typeof(CommandsExecutor).GetField("_databaseConnector", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(executor, Fake<IDatabaseConnector>.Of((name, args) =>
            {
                var procedure = (string)args[0];
                _calls.Add((procedure, (object[])args[1]));
                if (procedure == "uspWS_GetPanelDtmfCode")
                {
                    return 12;
                }
                var table = new DataTable();
                table.Columns.Add("PanelMessageId");
                table.Columns.Add("GuidMessageId");
                if (_messageCodeFound)
                {
                    table.Rows.Add("26", MessageGuid.ToString());
                }
                return table.CreateDataReader();
            }));
            return executor;
        }
    }
}
