/*
 * Stores one panel message record as plain properties: a long Message_Id, the Panel_ID, two
 * message text fields, and optional device, user, code and time values.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class PanelMessagesArchive
    {
        public long Message_Id { get; set; }

        public Nullable<int> Message_IdMod { get; set; }

        public int Panel_ID { get; set; }

        public Nullable<System.DateTime> UpdateTime { get; set; }

        public string EventMessage { get; set; }

        public Nullable<int> DeviceType_Id { get; set; }

        public Nullable<int> User_Id { get; set; }

        /// <summary>
        /// MessageCode is a nullable Guid, so a missing code is null rather than Guid.Empty.
        /// </summary>
        public Nullable<System.Guid> MessageCode { get; set; }

        public Nullable<System.DateTime> CreateDate { get; set; }

        public string CommandMessage { get; set; }

        public long RowId { get; set; }
    }
}
