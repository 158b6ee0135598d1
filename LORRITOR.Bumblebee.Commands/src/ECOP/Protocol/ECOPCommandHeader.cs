/*
 * Holds the fixed-width header of an ECOP message and writes it as text. The fields go in this
 * order: name, six-digit panel type, three-digit message number, one ACK digit, eight-digit panel
 * id, a GMT offset, a twelve-digit timestamp and the message type character. The full constructor
 * sets Name to "ECOPC" and stamps the UTC creation time. ToEcopn also stores the header length
 * without the name in Length as a side effect.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using System.Runtime.Serialization;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol
{
    [Serializable]
    public class ECOPCommandHeader : Parseable, IEcopn
    {
        [DataMember] 
        [StringArgumentFormatter(1, 5)]
        [StringLength(5, MinimumLength = 1)]
        public string Name { get; set; }
        
        [DataMember] 
        [NumberHexArgumentFormatter(2, 3, "{0:X3}")]
        public int Length { get; set; }

        [DataMember] 
        [EnumArgumentFormatter(3, 6, typeof(PanelType), "{0:d6}")]
        public PanelType Type { get; set; }

        [DataMember] 
        [NumberArgumentFormatter(4, 3, "{0:d3}")]
        public int MessageNumber { get; set; }

        [DataMember] 
        [BoolArgumentFormatter(5, 1)]
        public bool IsACK { get; set; }
        
        /// <summary>
        /// The 0–99999999 range keeps the value within the eight digits of {0:d8}. A larger value
        /// would print more digits and shift every later field.
        /// </summary>
        [DataMember]          
        [NumberArgumentFormatter(6, 8, "{0:d8}")]
        [Required]
        [Range(0, 99999999)]
        public int PanelId { get; set; }

        /// <summary>
        /// When set, GmtOffSet and CommandTimeStr are written unchanged in place of the computed
        /// offset and the formatted CommandTime.
        /// </summary>
        [StringArgumentFormatter(7, 3)]
        public string GmtOffSet { get; set; }

        [StringArgumentFormatter(8, 12)]
        public string CommandTimeStr { get; set; }

        [DataMember] 
        [CharArgumentFormatter(9)]
        public char MessageType { get; set; }        

        [DataType(DataType.DateTime)]
        public DateTime CommandTime { get; set; }

        [Range(0, 1)]
        public int Dummy { get; set; }

        public ECOPCommandHeader()
        {
        }

        /// <summary>
        /// Defaults to panel type PANELTYPE_NONE, message number 0, no ACK and message type 'P'.
        /// </summary>
        public ECOPCommandHeader(int panelId) : this(PanelType.PANELTYPE_NONE, 0, false, panelId, 'P')
        {
        }

        /// <summary>
        /// Builds ECOPCommandHeader
        /// </summary>
        public ECOPCommandHeader(PanelType panelType, int messageNumber, bool isAck, int panelId, char messageType)
        {
            Name = @"ECOPC";
            Type = panelType;
            MessageNumber = messageNumber;
            IsACK = isAck;
            PanelId = panelId;
            MessageType = messageType;
            // The timestamp reflects when the header was built, not when ToEcopn runs.
            CommandTime = DateTimeService.Get(DateTimeProviderTypeEnum.Utc).Value;
        }

        /// <summary>
        /// Computed once when the type is initialized, from the local zone's offset at that moment.
        /// </summary>
        private static readonly TimeSpan _tsUTCOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTimeService.Get(DateTimeProviderTypeEnum.Utc).Value);

        /// <summary>
        /// generates the ECOPCommandHeader as string ecopn format
        /// </summary>
        /// <returns>ECOPCommandHeader as string in ecopn format</returns>
        public string ToEcopn()
        {
            var sb = new StringBuilder();

            sb.Append(Name);
            sb.AppendFormat("{0:d6}", (int)Type);
            sb.AppendFormat("{0:d3}", MessageNumber);
            sb.AppendFormat("{0:d1}", IsACK ? 1 : 0);
            sb.AppendFormat("{0:d8}", PanelId);
            sb.Append((GmtOffSet ?? GetUTCOffset()));
            // The format gives twelve digits, two for each date and time part.
            sb.Append(CommandTimeStr ?? CommandTime.ToString("yyMMddHHmmss"));
            sb.Append(MessageType);

            CalculateLength(sb);

            return sb.ToString();
        }

        /// <summary>
        /// Calculates the length for the header
        /// </summary>
        /// <param name="header"> Header string builder to calculate from</param>
        private void CalculateLength(StringBuilder header)
        {
            // For a 39-character header, Length becomes 39 - 5 = 34.
            Length = header.Length - Name.Length;
        }

        /// <summary>
        /// Computes the UTC offset for this command
        /// </summary>
        /// <returns>The ECOP valid UTC offset string</returns>
        private static string GetUTCOffset()
        {
            // Uses whole hours only. An offset of +2h gives "102", +5:30 gives "105" because the
            // minutes are dropped, zero gives "000", and -5h gives "005", so the sign is lost.
            return $"{((_tsUTCOffset.Hours > 0) ? _tsUTCOffset.Hours+100 : Math.Abs(_tsUTCOffset.Hours)):d3}";
        }
    }
}
