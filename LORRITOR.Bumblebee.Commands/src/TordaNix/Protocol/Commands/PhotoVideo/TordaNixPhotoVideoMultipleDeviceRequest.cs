/*
 * Command under code "V5". It pairs a request-type enum with four device numbers. The enum takes
 * slot 1, and the devices take slots 2 to 5 in constructor order.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo
{
	[Serializable]
	public class TordaNixPhotoVideoMultipleDeviceRequest : TordaNixCommand
	{
		protected internal TordaNixPhotoVideoMultipleDeviceRequest(String accessCode,
															 PhotoVideoRequestType requestType, int deviceId1,
															 int deviceId2, int deviceId3, int deviceId4)
			: base(accessCode)
		{
			RequestType = requestType;
			DeviceId1 = deviceId1;
			DeviceId2 = deviceId2;
			DeviceId3 = deviceId3;
			DeviceId4 = deviceId4;			
		}

		[EnumArgumentFormatter(1, 1, typeof(PhotoVideoRequestType))]
		public PhotoVideoRequestType RequestType { get; protected set; }

		/// <summary>
		/// Each of the four device numbers accepts 0–999, fitting the formatter width of 3. All
		/// four are always set by the constructor, so a request cannot name fewer than four values,
		/// though a value may be 0.
		/// </summary>
		[NumberArgumentFormatter(2, 3)]
		[RangeIntegerValidator(0, 999)]
		public int DeviceId1 { get; protected set; }

		[NumberArgumentFormatter(3, 3)]
		[RangeIntegerValidator(0, 999)]
		public int DeviceId2 { get; protected set; }

		[NumberArgumentFormatter(4, 3)]
		[RangeIntegerValidator(0, 999)]
		public int DeviceId3 { get; protected set; }

		[NumberArgumentFormatter(5, 3)]
		[RangeIntegerValidator(0, 999)]
		public int DeviceId4 { get; protected set; }

		public override string CommandCode
		{
			get { return "V5"; }
		}
	}
}
