/*
 * Builds the "DR" command that requests diagnostics from one device on the panel. It names the
 * device by sub type and by an index from 1 to 64, and selects what to return with
 * InformationTypeFlags.
 */
using System;
using System.ComponentModel.DataAnnotations;

using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;



namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    /// <summary>
    /// Command to request a device/wireless repeater retreival
    /// </summary>
    [Serializable]
    public class DeviceDiagnosticsRetrievalCommand : ECOPCommand
    {
        /// <summary>
        /// Device Type
        /// </summary>
        [HexEnumArgumentFormatter(1, 2, typeof(FamilyDeviceType), "{0:X2}", System.Globalization.NumberStyles.HexNumber)]
        public FamilyDeviceType DeviceSubType { get; set; }

        /// <summary>
        /// Device Index on the panel
        /// </summary>
        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [Range(1, 64)]
        public int DeviceId { get; set; }

        /// <summary>
        /// Although this uses the number formatter, its format is hexadecimal: flags 255 are sent
        /// as "FF" and flags 10 as "0A".
        /// </summary>
        [NumberArgumentFormatter(3, 2, "{0:X2}")]
        public int InformationTypeFlags { get; set; }

        protected internal DeviceDiagnosticsRetrievalCommand()
        {
        }

        /// <summary>
        /// Unlike most commands here, the device sub type comes before the message id in the
        /// parameter list.
        /// </summary>
        protected internal DeviceDiagnosticsRetrievalCommand(int panelId,FamilyDeviceType deviceSubType, Guid id, int deviceId, int informationTypeFlags) : base(panelId, "DR", id)
        {
            DeviceSubType = deviceSubType;
            DeviceId = deviceId;
            InformationTypeFlags = informationTypeFlags;
        }

        public override string ToString()
        {
            return string.Format("");
        }

    }
}
