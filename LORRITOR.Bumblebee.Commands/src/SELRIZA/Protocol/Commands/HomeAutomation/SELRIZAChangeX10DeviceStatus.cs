/*
 * Builds the SELRIZA command that changes an X10 device's status. The TordaNix base carries the
 * access code, status and response, and this type adds a three-digit device id that the factory
 * fills in.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.HomeAutomation
{
    [Serializable]
    public class SELRIZAChangeX10DeviceStatus : TordaNixChangeX10DeviceStatus
    {
        /// <summary>
        /// With d3, device 5 becomes 005. The validator limits values to 0–999, the range that fits
        /// the three-digit form. The override is sealed so that no subclass changes the id's
        /// encoding.
        /// </summary>
        [NumberArgumentFormatter(3, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; }

        protected internal SELRIZAChangeX10DeviceStatus(string accessCode, OnOffActivateType status, OffOnType response, int deviceId) : base(accessCode, status, response)
        {
            DeviceId = deviceId;
        }
    }
}
