/*
 * Sends an SMS through the Host's sender and checks what reaches an SMSC process, then checks that
 * a refused bind turns a published message into a Nack. Each test starts the SMSC on a free port
 * and writes the SMPP settings for that port. It then creates the host and answers
 * system-parameter lookups with the SMPP sender's name. Tests in the xUnit collection named after
 * smppconfig.json never run in parallel with each other, since each one rewrites that same file in
 * the service root.
 */
using BackEnd.Tests.Smpp;
using BackEndHost;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Sms;
using ElraRa.Infrastructure.SystemParameters;
using ElraRa.Infrastructure.Utilities.Service;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using Xunit;

namespace BackEnd.Tests.Communications
{
    /// <summary>
    /// An SMS through the Host's wiring: "SmsSending" consumer, the provider found in the output folder (004's SMPP sender) and the SMSC stand-in.
    /// </summary>
    [Collection("smppconfig.json")]
    public class SmsSendingTests
    {
        [Fact]
        public async Task SmsPublishedToSmsSendingReachesTheSmscAsSubmitSm()
        {
            var port = SmscProcess.FreePort();
            using var smsc = await SmscProcess.StartAsync(port, "backend", "secret");
            StartHost(port, "secret");

            // The message goes straight through the resolved sender, and the SMSC is expected to
            // record exactly one submit_sm with the same destination and text.
            IocManager.Instance.Resolve<ISmsMessageSender>().Send("+15550100", "EHCP01F000000");

            var submit = await smsc.NextRecordAsync();
            Assert.Equal("submit_sm", (string)submit["event"]);
            Assert.Equal("+15550100", (string)submit["destination"]);
            Assert.Equal("EHCP01F000000", (string)submit["text"]);
        }

        [Fact]
        public async Task RefusedBindMakesTheConsumerAnswerNack()
        {
            var port = SmscProcess.FreePort();
            using var smsc = await SmscProcess.StartAsync(port, "backend", "secret");
            // The password differs from the secret the SMSC was started with, so the bind is
            // expected to be refused.
            StartHost(port, "wrong");

            using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy("SmsSending");
            var responses = await publisher.Publish(new ServerMessage(new SmsMessagePayload { PhoneNumber = "+15550100", Message = "text" }));

            Assert.Equal(MessageConsumerResponseTypes.Nack, Assert.Single(responses).ResponseType);
        }

        private static void StartHost(int port, string password)
        {
            File.WriteAllText(Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), "smppconfig.json"),
                $"{{\"hostName\":\"127.0.0.1\",\"port\":{port},\"userName\":\"backend\",\"password\":\"{password}\",\"connectionRecovery\":false}}");
            Program.CreateHost();
            Fake<ISystemParametersManager>.Use((name, args) =>
            {
                args[1] = "CustomSmsSenderSmpp";
                return true;
            });
        }
    }
}
