/*
 * Abstract bypass command under code "31" that holds an hours value. Each subclass must implement
 * DeviceId and give it its own formatter slot; the SYSANO form uses slot 2.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration
{
	[Serializable]
	public abstract class TordaNixBypassZone : TordaNixCommand
	{
		protected internal TordaNixBypassZone(String accessCode, int hours)
			: base(accessCode)
		{
			Hours = hours;
		}

		public override string CommandCode
		{
			get { return "31"; }
		}

		 [NumberArgumentFormatter(1, 2)]
		 [RangeIntegerValidator(0, 99)]
		 public int Hours { get; protected set; }

		 /// <summary>
		 /// Abstract, so the device number's position and range are set by each subclass.
		 /// </summary>
		 public abstract int DeviceId { get; protected set; }
	}
}
