/*
 * Sends the "TZ" fragmented command that updates the panel's time zone data. After the fragment
 * header it carries the Olson id, time zone offset, daylight offset, operation type, origin and
 * change date as arguments 8 to 13.
 */
using System;


using LORRITOR.Bumblebee.Common.Formatters;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class ModifyPanelTimeZoneDataCommand : BaseFragmentCommand
    {
        /// <summary>
        /// OlsonId and TimeZoneOffset use the signed-number formatter, while DaylightSaveOffset
        /// uses the plain hex number formatter.
        /// </summary>
        [SmallSignedNumberHexArgumentFormatter(8, 4, "{0:X4}")]
        public int OlsonId { get; set; }


        [SmallSignedNumberHexArgumentFormatter(9, 4, "{0:X4}")]
        public int TimeZoneOffset { get; set; }

        /// <summary>
        /// Four hex digits: a value of 60 is sent as "003C".
        /// </summary>
        [NumberHexArgumentFormatter(10,4,"{0:X4}")]       
        public int DaylightSaveOffset { get; set; }


        [HexEnumArgumentFormatter(11, 2, typeof(TimeZoneOperationType), "{0:X2}", System.Globalization.NumberStyles.HexNumber)]
        public TimeZoneOperationType OperationType { get; set; }


        [HexEnumArgumentFormatter(12, 2, typeof(TimeZoneCommandOriginType), "{0:X2}", System.Globalization.NumberStyles.HexNumber)]
        public TimeZoneCommandOriginType Origin { get; set; }

        /// <summary>
        /// The change date is the last argument and is rendered by the schedule date-time
        /// formatter.
        /// </summary>
        [ScheduleDateTimeArgumentFormatter(13)]
        public DateTime ChangeDate { get; set; }

        protected internal ModifyPanelTimeZoneDataCommand()
        {
        }


        /// <summary>
        /// The parameter list puts changeDate before the operation type and origin, although
        /// ChangeDate is the last argument in the message.
        /// </summary>
        protected internal ModifyPanelTimeZoneDataCommand(int panelId, Guid id, int protocolVersion, int retryNumber, int currentPacket, int totalPackets, int olsonId, int timeZoneOffset, int dayLightSaveOffset, DateTime changeDate, TimeZoneOperationType opertionType, TimeZoneCommandOriginType origin)
           : base(panelId, "TZ", id, protocolVersion,retryNumber,currentPacket,totalPackets)
        {
            OlsonId = olsonId;
            TimeZoneOffset = timeZoneOffset;
            DaylightSaveOffset = dayLightSaveOffset;            
            ChangeDate = changeDate;
            OperationType = opertionType;
            Origin = origin;
        }


        public override string ToString()
        {
            return string.Format(""); 
        }        
    }
}
