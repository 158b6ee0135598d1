/*
 * SYSANO form of the door-lock change command. It adds a device number to the Status and Response
 * pair held by the base and implements the base's abstract DeviceId.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.HomeAutomation
{
	[Serializable]
	public class SYSANOChangeDoorLockDeviceStatus : TordaNixChangeDoorLockDeviceStatus
	{
		protected internal SYSANOChangeDoorLockDeviceStatus(String accessCode, OnOffActivateType status,
			OffOnType response, int deviceId)
			: base(accessCode, status, response)
		{
			DeviceId = deviceId;
		}

		/// <summary>
		/// Slot 3 follows Status and Response, which the base puts at slots 1 and 2.
		/// </summary>
		[NumberArgumentFormatter(3, 2)]
		[RangeIntegerValidator(0, 99)]
		public sealed override int DeviceId { get; protected set; }
	}
}
