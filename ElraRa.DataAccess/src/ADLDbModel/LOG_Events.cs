/*
 * Entity row for one event decoded from a panel transmission. Transmission_Id groups the events
 * sent together, while Event_Sequence and Events_In_Transmission place this event within that
 * group. It keeps server and panel times in local and UTC form, the raw message text, panel state
 * flags at event time, and the decoded event codes and device identifiers.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class LOG_Events
    {
        public Guid Transmission_Id { get; set; }
        public long Event_Id { get; set; }
        /// <summary>
        /// Event_Sequence and Events_In_Transmission are bytes, so this schema can number at most
        /// 255 events in one transmission.
        /// </summary>
        public byte Event_Sequence { get; set; }
        public byte Events_In_Transmission { get; set; }
        public byte Protocol_Id { get; set; }
        public int Panel_Id { get; set; }
        public byte Communication_Channel_Type { get; set; }
        public DateTime Server_Date_Time { get; set; }
        public DateTime Server_UTC_Date_Time { get; set; }
        public int Transmission_CRC { get; set; }
        public bool Was_Ack_Required { get; set; }
        public int Message_Number_In_Panel { get; set; }
        public DateTime Panel_Date_Time { get; set; }
        public DateTime Panel_UTC_Date_Time { get; set; }
        public string Raw_Message_Text { get; set; }
        public bool Were_Open_Zones { get; set; }
        public bool Was_Panel_In_Fault { get; set; }
        public bool Was_Alarm_Pending_Cancellation { get; set; }
        public byte Panel_Arm_Type { get; set; }
        public byte Panel_Arm_Forced_State { get; set; }
        public int Seconds_In_Arm_Status { get; set; }
        public byte Event_Type { get; set; }
        public byte Event_Status { get; set; }
        public short Event_Code { get; set; }
        public string SIA_Code { get; set; }
        public short Device_Type { get; set; }
        public short Device_Id { get; set; }
        /// <summary>
        /// User_Id, Zone_Label_Id and Sub_Device_Type are the only nullable value fields. Every
        /// other numeric, flag or time field defaults to zero, false or DateTime.MinValue when
        /// unset.
        /// </summary>
        public short? User_Id { get; set; }
        public byte? Zone_Label_Id { get; set; }
        public string Zone_Label { get; set; }
        public string Caller_Id { get; set; }
        public string Receive_Line_Id { get; set; }
        public string Acs_Id { get; set; }
        public string Event_XML { get; set; }
        public string From_IP_Address { get; set; }
        public int Role_Group_Id { get; set; }
        public string Additional_Data { get; set; }
        public string User_Name { get; set; }
        public int? Sub_Device_Type { get; set; }
    }
}
