using BL.Smpp;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Utilities.Service;
using Xunit;

namespace BackEnd.Tests.Smpp
{
    /// <summary>
    /// SmppSmsSender as the Host calls it (Init, then Send) against the SMSC stand-in; smppconfig.json in the service root is shared, hence the collection.
    /// </summary>
    [Collection("smppconfig.json")]
    public class SmppSmsSenderTests
    {
        [Fact]
        public async Task SentSmsReachesTheSmscAsSubmitSm()
        {
            var port = SmscProcess.FreePort();
            using var smsc = await SmscProcess.StartAsync(port, "backend", "secret");
            var sender = CreateSender(port, "secret");
            sender.Init();
            Assert.True(sender.Send("+15550100", "Panel 00012345: fire alarm"));
            var submit = await smsc.NextRecordAsync();
            Assert.Equal("submit_sm", (string)submit["event"]);
            Assert.Equal("+15550100", (string)submit["destination"]);
            Assert.Equal("Panel 00012345: fire alarm", (string)submit["text"]);
            sender.StopAndDispose();
        }

        [Fact]
        public async Task RefusedBindFailsInitAndSend()
        {
            var port = SmscProcess.FreePort();
            using var smsc = await SmscProcess.StartAsync(port, "backend", "secret");
            var sender = CreateSender(port, "wrong");
            Assert.Throws<BaseServerException>(sender.Init);
            Assert.ThrowsAny<Exception>(() => sender.Send("+15550100", "text"));
        }

        [Fact]
        public async Task AfterTheLinkClosedStopAndDisposeLetsInitBindAgain()
        {
            var port = SmscProcess.FreePort();
            var sender = CreateSender(port, "secret");
            using (await SmscProcess.StartAsync(port, "backend", "secret"))
            {
                sender.Init();
            }
            Assert.ThrowsAny<Exception>(() => sender.Send("+15550100", "lost"));
            sender.StopAndDispose();
            using var smsc = await SmscProcess.StartAsync(port, "backend", "secret");
            sender.Init();
            Assert.True(sender.Send("+15550100", "again"));
            Assert.Equal("again", (string)(await smsc.NextRecordAsync())["text"]);
            sender.StopAndDispose();
        }

        private static SmppSmsSender CreateSender(int port, string password)
        {
            File.WriteAllText(Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), "smppconfig.json"),
                $"{{\"hostName\":\"127.0.0.1\",\"port\":{port},\"userName\":\"backend\",\"password\":\"{password}\",\"connectionRecovery\":false}}");
            return new SmppSmsSender();
        }
    }
}
