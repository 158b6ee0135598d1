/*
 * Defines four TordaNix-based maintenance commands, each with a fixed code returned by its getter:
 * "97" resets a device, "DS" requests data synchronisation, "TZ" sets time-zone data, and "LS"
 * asks for the events log file. "DS" and "LS" carry only the access code. The arguments of "97"
 * and "TZ" are written through their formatter attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance
{
    [Serializable]
    public class EhcpResetDevice : TordaNixCommand
    {
        public override string CommandCode
        {
            get
            {
                return "97";
            }
        }


        /// <summary>
        /// The Range attributes do not run in the constructor. They take effect only where
        /// validation evaluates them, and both values are written zero-padded to two digits, such
        /// as 7 becoming "07".
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int DeviceType { get; set; }


        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 20, ErrorMessage = "Device number value must be between 1 and 20")]
        public int DeviceNumber { get; set; }



        protected internal EhcpResetDevice(string accessCode, int deviceType, int deviceNumber)
            : base(accessCode)
        {
            DeviceType = deviceType;
            DeviceNumber = deviceNumber;
        }

    }

    [Serializable]
    public class EhcpDataSynchronisationCommand : TordaNixCommand
    {
        public override string CommandCode
        {
            get
            {
                return "DS";
            }
        }

        protected internal EhcpDataSynchronisationCommand(string accessCode)
            : base(accessCode)
        {
        }
    }

    [Serializable]
    public class EhcpTimeZoneSet : TordaNixCommand
    {

        public override string CommandCode
        {
            get { return "TZ"; }
        }


        /// <summary>
        /// OlsonId and TimeZoneOffset use the signed hex formatter, and a value of 300 becomes
        /// "012C" under {0:X4}.
        /// </summary>
        [SmallSignedNumberHexArgumentFormatter(1, 4, "{0:X4}")]
        public int OlsonId { get; set; }


        [SmallSignedNumberHexArgumentFormatter(2, 4, "{0:X4}")]
        public int TimeZoneOffset { get; set; }


        /// <summary>
        /// The daylight offset is written as four hex digits, so 60 becomes "003C".
        /// </summary>
        [NumberHexArgumentFormatter(3, 4, "{0:X4}")]
        public int DaylightSaveOffset { get; set; }


        /// <summary>
        /// The operation type is written as a two-digit hex value of the enum.
        /// </summary>
        [HexEnumArgumentFormatter(4, 2, typeof(TimeZoneOperationType), "{0:X2}")]
        public TimeZoneOperationType OperationType { get; set; }


        /// <summary>
        /// A value of 15 becomes "0F", and the two hex digits allow values up to 255.
        /// </summary>
        [NumberHexArgumentFormatter(5, 2, "{0:X2}")]
        public int PanelTimeZoneChangeInterval { get; set; }


        [ScheduleDateTimeArgumentFormatter(6)]
        public DateTime ChangeDate { get; set; }


        protected internal EhcpTimeZoneSet(
            string accessCode,
            int olsonId,
            int timeZoneOffset,
            int dayLightSaveOffset,
            DateTime changeDate,
            TimeZoneOperationType opertionType,
            TimeZoneCommandOriginType origin,
            int panelTimeZoneChangeInterval)
            : base(accessCode)
        {
            OlsonId = olsonId;
            TimeZoneOffset = timeZoneOffset;
            DaylightSaveOffset = dayLightSaveOffset;
            ChangeDate = changeDate;
            OperationType = opertionType;
            PanelTimeZoneChangeInterval = panelTimeZoneChangeInterval;
        }
    }

    [Serializable]
    public class SendEventsLogFileCommand : TordaNixCommand
    {

        public override string CommandCode
        {
            get { return "LS"; }
        }


        protected internal SendEventsLogFileCommand(string accessCode)
            : base(accessCode)
        {
        }
    }
}
