/*
 * Command under code "33" that sets the call station LED. Its single enum argument, at slot 1, is
 * formatted through CallStationLEDStatus.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration
{
	[Serializable]
	public class TordaNixChangeLEDStatus : TordaNixCommand
	{
		protected internal TordaNixChangeLEDStatus(String accessCode, CallStationLEDStatus ledStatus) : base(accessCode)
		{
			LEDStatus = ledStatus;
		}

		[EnumArgumentFormatter(1, 1, typeof (CallStationLEDStatus))]
		public CallStationLEDStatus LEDStatus { get; protected set; }

		public override string CommandCode
		{
			get { return "33"; }
		}
	}
}
