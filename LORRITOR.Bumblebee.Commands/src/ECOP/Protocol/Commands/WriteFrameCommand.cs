/*
 * Sends a binary frame with code "WF". The text built by the base has RemoveDataLength characters
 * removed from index 8, and GetBytes inserts the raw frame before the last five bytes of that
 * ASCII text. CalculateLength adds the frame length and subtracts the removed characters, so the
 * length field fits the combined result.
 */
using System;
using System.Configuration;
using System.Text;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class WriteFrameCommand : ECOPCommand
    {
        /// <summary>
        /// Read once from the ShortenWriteFrameEcopDataLength app setting; a missing or non-numeric
        /// value leaves it at 0.
        /// </summary>
        private static readonly int RemoveDataLength;

        /// <summary>
        /// Binary data corresponding to frame.
        /// </summary>
        private byte[] Data;
        public int Length { get; set; }
        public int Sequence { get; set; }

        static WriteFrameCommand()
        {
            int.TryParse(ConfigurationManager.AppSettings["ShortenWriteFrameEcopDataLength"], out RemoveDataLength);
        }

        protected internal WriteFrameCommand(int panelId, Guid messageId, int sequence, int length, byte[] data) :
            base(panelId, "WF", messageId)
        {
            Length = length;
            Sequence = sequence;
            Length = length;
            // Copies the caller's array, so later changes to that array leave the frame unchanged.
            Data = new byte[data.Length];
            Buffer.BlockCopy(data, 0, Data, 0, data.Length);
            //Writeframe message not expecting message response
            this.MessageId = Guid.Empty;
        }

        protected override int CalculateLength(StringBuilder body)
        {
            return base.CalculateLength(body) + this.Length - RemoveDataLength;
        }

        public override string ToPanelMessage()
        {
            var updatedMessage = new StringBuilder(base.ToEcopn());
            // Remove the Ecoped data as we will redefine it when we define its binary counterpart.
            updatedMessage.Remove(8, RemoveDataLength);
            return updatedMessage.ToString();
        }

        public override byte[] GetBytes()
        {
            // {version}{number}A{panel-id}{msg-id}{len}{od-op-data}{crc}
            byte[] ecopn = Encoding.ASCII.GetBytes(this.ToPanelMessage());
            byte[] bytes = new byte[ecopn.Length + this.Data.Length];
            // For a 30-byte message and 10 data bytes, the result is 40 bytes: message bytes 0–24
            // first, then the data at 25–34, then the last five message bytes at 35–39.
            int len = ecopn.Length - 5;
            Buffer.BlockCopy(ecopn, 0, bytes, 0, len);
            Buffer.BlockCopy(this.Data, 0, bytes, len, this.Data.Length);
            Buffer.BlockCopy(ecopn, len, bytes, len + this.Data.Length, 5);

            return bytes;
        }
    }
}
