/*
 * SYSANO form of the unbypass-zone command. Besides the access code, it carries only a device
 * number, implementing the abstract DeviceId declared by the base.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.Configuration
{
	[Serializable]
	public class SYSANOUnbypassZone : TordaNixUnbypassZone
	{
		protected internal SYSANOUnbypassZone(String accessCode, int deviceId) : base(accessCode)
		{
			DeviceId = deviceId;
		}

		/// <summary>
		/// The base has no formatted fields, so the device number is slot 1.
		/// </summary>
		[NumberArgumentFormatter(1, 2)]
		[RangeIntegerValidator(0, 99)]
		public sealed override int DeviceId { get; protected set; }
	}
}
