/*
 * Command under code "V1" carrying a single file name argument of width 24.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo
{
	[Serializable]
	public class TordaNixPhotoVideoAlarm : TordaNixCommand
	{
		protected internal TordaNixPhotoVideoAlarm(String accessCode, String fileName) : base(accessCode)
		{
			Filename = fileName;
		}

		/// <summary>
		/// The regex requires exactly 24 decimal digits, so letters, separators or a shorter name
		/// fail validation.
		/// </summary>
		[StringArgumentFormatter(1, 24)]
		[RegexValidator("^[0-9]{24}$")]
		public string Filename { get; protected set; }

		public override string CommandCode
		{
			get { return "V1"; }
		}
	}
}
