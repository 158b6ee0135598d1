/*
 * SYSANO form of the get-RF-status command. Apart from the access code, its only argument is the
 * device number that fills the base's abstract DeviceId.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.HomeAutomation
{
	[Serializable]
	public class SYSANOGetRFDeviceStatus : TordaNixGetRFDeviceStatus
	{
		protected internal SYSANOGetRFDeviceStatus(String accessCode, int deviceId) : base(accessCode)
		{
			DeviceId = deviceId;
		}

		/// <summary>
		/// The base has no other formatted fields, so this is slot 1.
		/// </summary>
		[NumberArgumentFormatter(1, 2)]
		[RangeIntegerValidator(0, 99)]
		public sealed override int DeviceId { get; protected set; }
	}
}
