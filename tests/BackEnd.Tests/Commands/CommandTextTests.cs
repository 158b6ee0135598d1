/*
 * Builds commands through the panel protocol factories, renders each with ToPanelMessage and
 * checks the wire text field by field with regular expressions, including the three hex length
 * digits after the head and the trailing CRC. The ECOP cases also parse the text back and compare
 * type, code, written properties and re-rendered text. The last two tests cover argument checks
 * and the Serialize/Deserialize round trip.
 */
using System.Text.RegularExpressions;
using LORRITOR.Bumblebee.Commands;
using LORRITOR.Bumblebee.Commands.ECOP.Protocol;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol;
using LORRITOR.Bumblebee.Commands.SDESV3.Protocol;
using LORRITOR.Bumblebee.Commands.SELRIZA.Protocol;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Bumblebee.Common.Formatters;
using ElraRa.Infrastructure.Entites;
using Xunit;

namespace BackEnd.Tests.Commands
{
    /// <summary>
    /// Wire text of panel commands built through the protocol factories.
    /// </summary>
    public class CommandTextTests
    {
        /// <summary>
        /// Keyed by the first column of the theory rows; the SDESv3 factory writes the SYSANO head,
        /// with its own model field 020400.
        /// </summary>
        private static readonly Dictionary<string, CommandsFactory> Factories = new()
        {
            ["EHCP"] = new EhcpCommandsFactory(), ["SELRIZA"] = new SELRIZACommandsFactory(),
            ["SYSANO"] = new SYSANOCommandsFactory(), ["SDESv3"] = new SDESv3CommandsFactory()
        };

        // head, model, digits of the time after "000", "#id" part
        [Theory]
        [InlineData("EHCP", "EHCP", "000000", 12, "#01A")]
        [InlineData("SELRIZA", "SELRIZA", "000000", 12, "#01A")]
        [InlineData("SYSANO", "SYSANO", "000000", 10, "")]
        [InlineData("SDESv3", "SYSANO", "020400", 10, "")]
        public void ArmTextHasEveryField(string protocol, string head, string model, int timeDigits, string id)
        {
            var text = Factories[protocol].Arm(12345, 0, "1234", "01A").ToPanelMessage();

            // The doubled braces escape the interpolation, so for EHCP the pattern reads
            // 000\d{12}; the fixed pieces are the 01A message number, account 12345 padded to
            // 00012345, and the 1234 code after the asterisk.
            var m = Regex.Match(text, $@"^{head}(?<len>[0-9A-F]{{3}}){model}" + "01A" + "0" + "00012345" + $@"000\d{{{timeDigits}}}P" + @"\*123411" + id + "!(?<crc>[0-9A-F]{4})$");
            Assert.True(m.Success, text);
            // The length counts everything after the head and its three digits, CRC included: a
            // 70-character EHCP text must carry 03F (70 - 4 - 3 = 63).
            Assert.Equal(text.Length - head.Length - 3, Convert.ToInt32(m.Groups["len"].Value, 16));
            // The CRC covers every character before its own four, the exclamation mark included.
            Assert.Equal(CRCLib.BuildCRC(text[..^4]), m.Groups["crc"].Value);
            // Pins the CRC routine to a fixed check value for the nine-digit input, so a change to
            // the algorithm fails even when the text stays self-consistent.
            Assert.Equal("BB3D", CRCLib.BuildCRC("123456789"));
        }

        [Fact]
        public void EcopArmTextHasEveryField()
        {
            var id = Guid.NewGuid();
            var text = new ECOPCommandsFactory().Arm(12345, 5, messageId: id).ToPanelMessage();

            // The ECOP trailer is a fixed !0000 with no computed CRC, and the second Arm argument,
            // 5, shows up as 05 after the 22-character message id.
            var m = Regex.Match(text, "^ECOPC(?<len>[0-9A-F]{3})" + "000000" + "000" + "0" + "00012345" + @"\d{3}\d{12}P" + "K1(?<id>.{22})05" + "!0000$");
            Assert.True(m.Success, text);
            Assert.Equal(text.Length - 8, Convert.ToInt32(m.Groups["len"].Value, 16));
            Assert.Equal(new CompressedGuid(id).ToString(), m.Groups["id"].Value);
        }

        [Fact]
        public void AckTextCarriesPanelCounterAndNoCommandId()
        {
            var text = new EhcpCommandsFactory().AckCommand(12345, "01A", true, "").ToPanelMessage();

            Assert.Matches(@"^EHCP[0-9A-F]{3}00000001A100012345000\d{12}Z#0![0-9A-F]{4}$", text);
            Assert.Equal(CRCLib.BuildCRC(text[..^4]), text[^4..]);
        }

        // K1 plain, FV its own code, 12 a base-class private setter, W1 a short fixed-width string, AP strings with separators
        [Theory]
        [InlineData("K1")]
        [InlineData("FV")]
        [InlineData("12")]
        [InlineData("W1")]
        [InlineData("AP")]
        public void EcopTextParsesBackToTheSameCommand(string code)
        {
            var factory = new ECOPCommandsFactory();
            var id = Guid.NewGuid();
            var command = code switch
            {
                "K1" => factory.Arm(12345, 7, messageId: id),
                "FV" => factory.GetReleaseVersion(12345, id),
                "12" => factory.ForcePartArm(12345, ecopPartition: DevicePartition.Partition2, userId: 7, messageId: id),
                "W1" => factory.PanelActivation(id, 12345, "abc12"),
                _ => factory.SetPanelApn(12345, id, "internet", "user", "pass", "abc12", true)
            };
            var text = command.ToPanelMessage();

            // The leading noise checks that the parser finds the start of the message inside other
            // text.
            var parsed = factory.Parse("noise" + text);

            Assert.IsType(command.GetType(), parsed);
            Assert.Equal(code, parsed.CommandCode);
            Assert.Equal(Values(command), Values(parsed));
            // Rendering the parsed command again must give the identical text, so the time field
            // has to survive the parse as well.
            Assert.Equal(text, parsed.ToPanelMessage());
        }

        // the written fields but the message id (AP writes a fixed one; the text compares it)
        private static string Values(Command command) => string.Join("|", command.GetType().GetProperties()
            .Where(p => p.Name != "MessageId" && p.GetCustomAttributes(true).Any(a => a is BasicArgumentFormatter || a is BasicArgumentFormatterNoLength))
            .Select(p => $"{p.Name}={p.GetValue(command)}").Append($"PanelId={command.PanelId}"));

        [Fact]
        public void OutOfRangeArgumentsAreRejected()
        {
            // 100000000 has nine digits, one more than the eight-digit account field seen as
            // 00012345.
            Assert.Throws<ArgumentException>(() => new SYSANOCommandsFactory().Arm(100000000, 0, "1234"));
            Assert.Throws<ArgumentException>(() => new EhcpCommandsFactory().Arm(12345, 0, "12a4", "01A"));
            // This EHCP factory call is rejected with NotSupportedException rather than
            // ArgumentException.
            Assert.Throws<NotSupportedException>(() => new EhcpCommandsFactory().BypassZone(12345, "1234", 1, 1, "01A"));
        }

        [Fact]
        public void SerializedCommandRoundTrips()
        {
            var command = new SYSANOCommandsFactory().Arm(12345, 0, "1234");

            Assert.Equal(command.ToPanelMessage(), Command.Deserialize(command.Serialize()).ToPanelMessage());
        }
    }
}
