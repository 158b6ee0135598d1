/*
 * Command under code "92" with a single numeric argument, ICOCode.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands
{
	[Serializable]
	public class TordaNixApproveInstallation : TordaNixCommand
	{
		protected internal TordaNixApproveInstallation(String accessCode, int icoCode) : base(accessCode)
		{
			ICOCode = icoCode;
		}

		/// <summary>
		/// Accepts 0–9999, which fits the formatter width of 4.
		/// </summary>
		[NumberArgumentFormatter(1, 4)]
		[RangeIntegerValidator(0, 9999)]
		public int ICOCode { get; protected set; }

		public override string CommandCode
		{
			get { return "92"; }
		}
	}
}
