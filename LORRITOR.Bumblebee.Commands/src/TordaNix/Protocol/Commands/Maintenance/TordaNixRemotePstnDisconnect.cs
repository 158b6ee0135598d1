/*
 * Command under code "39" with two numeric arguments: an action limited to 0 or 1 at slot 1, and a
 * time limited to 10–30 at slot 2.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Maintenance
{
	[Serializable]
	public class TordaNixRemotePstnDisconnect : TordaNixCommand
	{
		protected internal TordaNixRemotePstnDisconnect(String accessCode, int action, int time)
			: base(accessCode)
		{
			Action = action;
			Time = time;
		}

		public override string CommandCode
		{
			get { return "39"; }
		}

		[NumberArgumentFormatter(1, 1)]
		[RangeIntegerValidator(0, 1)]
		public int Action { get; protected set; }

		[NumberArgumentFormatter(2, 2)]
		[RangeIntegerValidator(10, 30)]
		public int Time { get; protected set; }
	}
}
