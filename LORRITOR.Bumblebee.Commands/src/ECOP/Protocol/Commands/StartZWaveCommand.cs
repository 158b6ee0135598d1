/*
 * Builds the ECOP command with code "ZC" that carries a Z-Wave protocol, device id, refresh value
 * and payload. The constructor stores the values, and the formatter attribute on each property
 * gives its argument order and text format.
 */
using System;
using LORRITOR.Bumblebee.Commands.ECOP;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class StartZWaveCommand : ECOPCommand
    {
        /// <summary>
        /// With "{0:X2}" a protocol value of 26 is written as "1A".
        /// </summary>
        [NumberHexArgumentFormatter(1, 2, "{0:X2}")]
        public int ZWaveProtocol { get; set; }


        [NumberHexArgumentFormatter(2, 2, "{0:X2}")]
        public int DeviceId { get; set; }


        /// <summary>
        /// Written as a single decimal digit with "{0:d1}", so 1 becomes "1".
        /// </summary>
        [NumberHexArgumentFormatter(3, 1, "{0:d1}")]
        public int RefreshCommand { get; set; }

        [DynamicStringArgumentFormatter(4,false)]
        public string ZWavePayLoad { get; set; }

        protected internal StartZWaveCommand()
        { }

        protected internal StartZWaveCommand(int panelId, int refreshCommand,Guid id, int zWaveProtocol, int deviceId, string payLoad)
            : base(panelId, "ZC", id)
        {
            this.RefreshCommand = refreshCommand;
            this.ZWaveProtocol = zWaveProtocol;
            this.DeviceId = deviceId;
            this.ZWavePayLoad = payLoad;
        }

        public override string ToString()
        {
            return $"Command: {this.CommandCode}";
        }
    }
}
