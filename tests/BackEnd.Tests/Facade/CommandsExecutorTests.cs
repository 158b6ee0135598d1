/*
 * Each test builds the Host, then uses Fake<T>.Use to register doubles for data access as defaults
 * ahead of the Host's own registrations. It also replaces the resolved facade's private connector
 * by reflection. The connector double records each procedure call in _calls, and the
 * server-commands double records each logged text in _sent. The tests then assert the response
 * code, the order and arguments of the procedure calls, and the shape of the recorded command
 * text.
 */
using System.Data;
using System.Reflection;
using BackEnd.Tests.Credentials;
using BackEndHost;
using ElraRa.Infrastructure.Caching;
using ElraRa.Infrastructure.DataAccess;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Interfaces.ServerCommands;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.SystemParameters;
using LORRITOR.API.Service.Facade;
using Xunit;

namespace BackEnd.Tests.Facade
{
    /// <summary>
    /// The facade as the Host wires it: it checks credentials of a stored caregiver, reads the panel's DTMF code and
    /// reserves a message code (SQL Server: a stand-in connector), and hands the command it built to the Host's
    /// PanelCommandSendingHandler, whose data access records the text (no sending channel is configured).
    /// </summary>
    public class CommandsExecutorTests
    {
        /// <summary>
        /// Appears in the expected procedure arguments and, zero-padded, in the expected command
        /// text.
        /// </summary>
        private const int PanelId = 12345;
        /// <summary>
        /// Returned as GuidMessageId by the message-code procedure; the result's MessageCode must
        /// echo it.
        /// </summary>
        private static readonly Guid MessageGuid = Guid.NewGuid();
        /// <summary>
        /// xUnit creates a new instance per test, so both lists start empty in every test.
        /// </summary>
        private readonly List<(string Procedure, object[] Values)> _calls = new();
        private readonly List<string> _sent = new();

        public CommandsExecutorTests()
        {
            Program.CreateHost();
            // Installs a stored caregiver for the credential check; Arm passes it only with
            // LoginTests.Password.
            LoginTests.UseStoredUser(LoginTests.StoredUser(2, "bob@example.org"), 10);
            // Only LogCommand is recorded, with its first argument being the text handed to
            // sending. Every other call answers null, which Fake turns into the return type's
            // default.
            Fake<IServerCommandsDataAccess>.Use((name, args) => { if (name == "LogCommand") _sent.Add((string)args[0]); return null; });
            // Every call gets a configuration object assembled from the container's own parameter
            // types, so the sending handler finds timeout, priority and UDP settings filled.
            Fake<IPanelCommandsConfigurationDataAccess>.Use((name, args) =>
            {
                var parameters = IocManager.Instance.Resolve<IPanelCommandsConfigurationParameters>();
                parameters.TimeoutParameters = IocManager.Instance.Resolve<IPanelCommandsConfigurationTimeoutParametersCollection>();
                parameters.PriorityParameters = IocManager.Instance.Resolve<IPanelCommandsConfigurationSendingPriorityParameters>();
                parameters.UdpCommandsServiceEnabledConfiguration = IocManager.Instance.Resolve<IUdpCommandsServiceEnabledConfiguration>();
                return parameters;
            });
            // An empty parameter list; the vendor and endpoint lookups answer null.
            Fake<ISystemParametersDataManager>.Use((name, args) => new List<SystemParameterData>());
            Fake<IVendorsDal>.Use((name, args) => null);
            Fake<IPanelEndPointDataAccess>.Use((name, args) => null);
            Fake<IPanelsDataManagerAdl>.Use((name, args) =>
            {
                // As 009 builds a stored account whose panel has no module configured: no SMS.
                var account = IocManager.Instance.Resolve<IInstallationAccount>();
                account.CommunicationModules = IocManager.Instance.Resolve<IPanelConfigurationCommunicationModule>();
                return account;
            });
        }

        [Fact]
        public void WrongPasswordIsRefusedBeforeAnythingIsSent()
        {
            // Only the password differs from the successful arm below, so any difference in
            // outcome comes from the credential check.
            var result = Executor().Arm("bob@example.org", "wrong", "", PanelId, "1", "0", CommunicationChannelType.TcpService, null, "0");

            Assert.Equal(ResponseCode.InvalidPassword, result.Response);
            // Neither a procedure call nor a logged text may occur, so the credential check must
            // run before the DTMF lookup.
            Assert.Empty(_calls);
            Assert.Empty(_sent);
        }

        [Fact]
        public void StoredUsersArmReachesTheSendingHandlerAsEhcpTextWithThePanelsDtmfCode()
        {
            var result = Executor().Arm("bob@example.org", LoginTests.Password, "", PanelId, "1", "0", CommunicationChannelType.TcpService, null, "0");

            // With nothing to deliver the command, the response is Timeout, but the reserved GUID
            // is still reported as the message code.
            Assert.Equal(ResponseCode.Timeout, result.Response);
            Assert.Equal(MessageGuid.ToString(), ((StatusResultWithCommandDetails)result).MessageCode);
            // The DTMF code is read first, then a message code is reserved.
            Assert.Equal(new[] { "uspWS_GetPanelDtmfCode", "uspWS_GetNewMessageCode" }, _calls.Select(c => c.Procedure));
            // For an arm, the message-code call gets the panel id and the strings "7" and "1"; the
            // back-office command below passes "0" and "0" instead.
            Assert.Equal(new object[] { PanelId, "7", "1" }, _calls[1].Values);
            // The connector double returns 12 for the DTMF code, which appears padded to four
            // digits as 0012 right after the asterisk in the command body.
            Assert.Matches(@"^EHCP[0-9A-F]{3}00000001A000012345000\d{12}P\*001211#01A![0-9A-F]{4}$", _sent.Single());
        }

        [Fact]
        public void BackOfficeCommandReadsTheDtmfCodeAndBuildsEhcpText()
        {
            var result = Executor().SendEventsLog(PanelId, null, CommunicationChannelType.TcpService);

            Assert.Equal(MessageGuid.ToString(), ((StatusResultWithCommandDetails)result).MessageCode);
            Assert.Equal(new[] { "uspWS_GetPanelDtmfCode", "uspWS_GetNewMessageCode" }, _calls.Select(c => c.Procedure));
            Assert.Equal(new object[] { PanelId, "0", "0" }, _calls[1].Values);
            // The same text shape as the arm command, except that three hex digits the arm text
            // fixes are left open here and the body carries LS.
            Assert.Matches(@"^EHCP[0-9A-F]{3}000000[0-9A-F]{3}000012345000\d{12}P\*0012LS#01A![0-9A-F]{4}$", _sent.Single());
        }

        /// <summary>
        /// The facade as resolved from the Host; it makes its SQL-Server connector itself, so the stand-in goes into that field.
        /// </summary>
        private IFacadeCommandsExecutor Executor()
        {
            // The connector is replaced on this resolved instance, so each call to Executor
            // installs a fresh double on the instance it returns.
            var executor = IocManager.Instance.Resolve<IFacadeCommandsExecutor>();
            // The field name must match the facade's private connector field, or GetField returns
            // null and SetValue throws.
            executor.GetType().GetField("_databaseConnector", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(executor, Fake<IDatabaseConnector>.Of((name, args) =>
            {
                var procedure = (string)args[0];
                _calls.Add((procedure, (object[])args[1]));
                // The DTMF procedure gets the scalar 12; every other procedure gets a one-row
                // reader.
                if (procedure == "uspWS_GetPanelDtmfCode")
                {
                    return 12;
                }
                var table = new DataTable();
                table.Columns.Add("PanelMessageId");
                table.Columns.Add("GuidMessageId");
                // One row holding PanelMessageId 26 and the test's GUID; the result's MessageCode
                // is expected to be the GUID column.
                table.Rows.Add("26", MessageGuid.ToString());
                return table.CreateDataReader();
            }));
            return executor;
        }
    }
}
