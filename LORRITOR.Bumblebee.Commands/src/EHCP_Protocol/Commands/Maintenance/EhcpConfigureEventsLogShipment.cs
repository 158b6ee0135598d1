/*
 * Builds the "LC" command, which turns events-log shipment on or off and sets how often it
 * happens. The interval is held as one TimeSpan that data-contract serialization skips. Three
 * read-only properties split it into day, hour and minute fields, written at positions 2 to 4.
 */
using System;
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance
{
    [System.Serializable]
    public class EhcpConfigureEventsLogShipment : TordaNixCommand
    {
        protected internal EhcpConfigureEventsLogShipment(string accessCode) : base(accessCode)
        {
        }

        public override string CommandCode
        {
            get { return "LC"; }
        }

        [BoolArgumentFormatter(Position = 1, Length = 1)]
        public bool EnableEventsLogShipment { get; set; }

        [IgnoreDataMember]
        public TimeSpan PeriodicInterval { get; set; }

        /// <summary>
        /// Each value is a TimeSpan component, not a total, so 1 day, 2 hours and 30 minutes gives
        /// 01, 02 and 30.
        /// </summary>
        [NumberArgumentFormatter(Position = 2, Length = 2, Format = "{0:d2}", IsHex = false)]
        public int PeriodicIntervalDays
        {
            get { return PeriodicInterval.Days; }
        }

        [NumberArgumentFormatter(Position = 3, Length = 2, Format = "{0:d2}", IsHex = false)]
        public int PeriodicIntervalHours
        {
            get { return PeriodicInterval.Hours; }
        }

        [NumberArgumentFormatter(Position = 4, Length = 2, Format = "{0:d2}", IsHex = false)]
        public int PeriodicIntervalMinutes
        {
            get { return PeriodicInterval.Minutes; }
        }
    }
}
