using LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.HomeAutomation;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.PhotoVideo;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.SDESV3.Protocol
{
    /// <summary>
    /// Builds the same commands as the SYSANO factory, with only the header replaced.
    /// </summary>
    public class SDESv3CommandsFactory : SYSANOCommandsFactory
    {
        protected override TordaNixCommandHeader CreateHeader(int panelId, string messageNumber = "000",
            bool ack = false, string protocolType = "P", string extraCommandText = "")
        {
            // Unlike the base SYSANO header, the model version is "020400", the date format is a
            // separate argument, and "000" is passed as its own argument. extraCommandText is
            // accepted but not passed on.
            return new SDESv3CommandHeader(panelId, protocolType, messageNumber, ack, "SYSANO",
                "020400", "000",
                "yyMMddHHmm");
        }
    }
}
