/*
 * Holds one panel's configuration and status snapshot as plain settable properties. It covers
 * identity and type, CPU and firmware versions, module switches, sound and timer levels, retry and
 * signal settings for each channel, network credentials, and contact and firmware-update times.
 * With no behaviour, no field is checked against another or against any range beyond what its C#
 * type allows. Most settings are nullable and stay null when absent. Value-type members not
 * wrapped in Nullable, such as Panel_Status, Last_Update_Date and TimeZoneId, read as 0, false or
 * default(DateTime) when never assigned.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class Panel_InfoArchive
    {
        public int Panel_ID { get; set; }

        public Nullable<int> GroupId { get; set; }

        public Nullable<int> Installation_Id { get; set; }

        public short Panel_Type_Code { get; set; }

        /// <summary>
        /// Panel_Status is a byte, so it holds only 0 to 255; assigning an int such as 300 needs an
        /// explicit cast, and an unchecked cast wraps it to 44.
        /// </summary>
        public byte Panel_Status { get; set; }

        public string Serial_Number { get; set; }

        /// <summary>
        /// Each CPU and CPLD version is a single byte with its own nullable date, so a version and
        /// its date can be set or cleared independently.
        /// </summary>
        public Nullable<byte> CPU_A_Version { get; set; }

        public Nullable<System.DateTime> CPU_A_Version_Date { get; set; }

        public Nullable<byte> CPU_C_Version { get; set; }

        public Nullable<System.DateTime> CPU_C_Version_Date { get; set; }

        public Nullable<byte> CPLD_Version { get; set; }

        public Nullable<System.DateTime> CPLD_Version_Date { get; set; }

        public Nullable<byte> Manufacturer_Code { get; set; }

        /// <summary>
        /// Manufacturing_Year and Manufacturing_Week are Nullable&lt;byte&gt;, so any value above
        /// 255 does not fit.
        /// </summary>
        public Nullable<byte> Manufacturing_Year { get; set; }

        public Nullable<byte> Manufacturing_Week { get; set; }

        public Nullable<bool> Enable_PSTN_Module { get; set; }

        public Nullable<bool> Enable_GSM_Module { get; set; }

        public Nullable<bool> Enable_Silent_Panic { get; set; }

        public Nullable<bool> Enable_SIM_Pin_Code { get; set; }

        public Nullable<bool> Enable_SIM_Center { get; set; }

        /// <summary>
        /// The beep and siren levels and durations are Nullable&lt;short&gt;, ranging from -32768
        /// to 32767, and nothing here keeps them non-negative.
        /// </summary>
        public Nullable<short> Beep_Level { get; set; }

        public Nullable<short> Internal_Siren_sound_Level { get; set; }

        public Nullable<short> Internal_Siren_Duration { get; set; }

        public Nullable<byte> PSTN_Answering_Policy { get; set; }

        public Nullable<byte> Number_of_Rings_for_PSTN_answer { get; set; }

        public Nullable<bool> X10_House_Code { get; set; }

        public Nullable<bool> Flash_Mode { get; set; }

        public Nullable<byte> Flash_Threshold_Low { get; set; }

        public Nullable<byte> Flash_Threshold_High { get; set; }

        public Nullable<bool> OTA_Enabled { get; set; }

        public Nullable<bool> OTA_Crop_Enabled { get; set; }

        public Nullable<bool> PET_Detection { get; set; }

        /// <summary>
        /// Each arming mode has its own entry and exit timer pair as Nullable&lt;short&gt;, so one
        /// mode's timers can be null while another's are set.
        /// </summary>
        public Nullable<short> Full_Entry_Timer { get; set; }

        public Nullable<short> Full_Exit_Timer { get; set; }

        public Nullable<short> Part_Arm1_Entry_timer { get; set; }

        public Nullable<short> Part_Arm1_Exit_Timer { get; set; }

        public Nullable<short> Part_Arm2_Entry_timer { get; set; }

        public Nullable<short> Part_Arm2_Exit_Timer { get; set; }

        public Nullable<short> Part_Arm3_Entry_timer { get; set; }

        public Nullable<short> Part_Arm3_Exit_Timer { get; set; }

        public Nullable<short> Perimetral_Entry_Timer { get; set; }

        public Nullable<short> Perimetral_Exit_Timer { get; set; }

        /// <summary>
        /// Delay220_Rand is a string, while Delay220_timeout and Delay220_Range are bytes, so only
        /// the latter two are limited by type to 0 to 255.
        /// </summary>
        public string Delay220_Rand { get; set; }

        public Nullable<byte> Delay220_timeout { get; set; }

        public Nullable<byte> Delay220_Range { get; set; }

        /// <summary>
        /// SMS, GPRS, GSM data and PSTN each have their own timeout, retry count, retry timeout and
        /// minimum level bytes, and nothing here fills a null in one channel from another channel's
        /// value.
        /// </summary>
        public Nullable<byte> SMS_ACK_Timeout { get; set; }

        public Nullable<byte> SMS_Number_of_Retries { get; set; }

        public Nullable<byte> SMS_Retry_Timeout { get; set; }

        public Nullable<byte> SMS_Min_GSM_Level { get; set; }

        public Nullable<byte> GPRS_ACK_Timeout { get; set; }

        public Nullable<byte> GPRS_Number_of_Retries { get; set; }

        public Nullable<byte> GPRS_Retry_Timeout { get; set; }

        public Nullable<byte> GPRS_Min_GSM_Level { get; set; }

        public Nullable<byte> GSM_Data_ACK_Timeout { get; set; }

        public Nullable<byte> GSM_Data_Number_of_Retries { get; set; }

        public Nullable<byte> GSM_Data_Retry_Timeout { get; set; }

        public Nullable<byte> GSM_Data_Min_GSM_Level { get; set; }

        public Nullable<byte> GSM_Voice_Min_Level { get; set; }

        public Nullable<byte> PSTN_ACK_Timeout { get; set; }

        public Nullable<byte> PSTN_Number_of_Retries { get; set; }

        public Nullable<byte> PSTN_Retry_Timeout { get; set; }

        public Nullable<byte> PSTN_Min_Line_Level { get; set; }

        public Nullable<byte> PSTN_Protocol_Code { get; set; }

        public string PSTN_Number { get; set; }

        public Nullable<byte> Cycle_SMS { get; set; }

        public Nullable<byte> Cycle_GSM_Data { get; set; }

        public Nullable<byte> Cycle_GPRS { get; set; }

        public Nullable<byte> Cycle_PSTN { get; set; }

        public string GSM_SIM_Center_Phone_Number { get; set; }

        /// <summary>
        /// GSM_SIM_Pin_Code is a numeric short, so leading zeros are lost: a code entered as "0123"
        /// is stored as 123, and codes above 32767 do not fit; the same holds for CMS_DTMF_Code and
        /// Duress_PIN_Code.
        /// </summary>
        public Nullable<short> GSM_SIM_Pin_Code { get; set; }

        public string GSM_SIM_Number_Data { get; set; }

        public string GSM_SIM_Number_Voice { get; set; }

        public string Tcp_IPAddress { get; set; }

        /// <summary>
        /// Tcp_Port is text, so a value such as "80a" is accepted; parse it before using it as a
        /// port number.
        /// </summary>
        public string Tcp_Port { get; set; }

        public Nullable<short> CMS_DTMF_Code { get; set; }

        public Nullable<short> Duress_PIN_Code { get; set; }

        public Nullable<System.DateTime> Server_Date_Time { get; set; }

        public Nullable<int> Periodic_Test_period { get; set; }

        public string GPRS_User_APN { get; set; }

        public string GPRS_UserName { get; set; }

        public string GPRS_User_Password { get; set; }

        public string Test_CFG_APN { get; set; }

        public string Test_CFG_UserName { get; set; }

        public string Test_CFG_Password { get; set; }

        public string Comfort_CFG_APN { get; set; }

        public string Comfort_CFG_UserName { get; set; }

        public string Comfort_CFG_Password { get; set; }

        public string Security_CFG_APN { get; set; }

        public string Security_CFG_UserName { get; set; }

        public string Security_CFG_Password { get; set; }

        public Nullable<System.DateTime> Last_Connect_Date { get; set; }

        /// <summary>
        /// Last_Update_Date is non-nullable, unlike Last_Connect_Date and Last_Communication, so an
        /// object that never sets it reads default(DateTime) instead of null.
        /// </summary>
        public System.DateTime Last_Update_Date { get; set; }

        public Nullable<byte> Panel_Internal_Status { get; set; }

        public Nullable<System.DateTime> Panel_Internal_Status_Update_Date { get; set; }

        public Nullable<short> Operative_Code { get; set; }

        public Nullable<System.DateTime> Last_Communication { get; set; }

        public Nullable<int> RealTimeSite_Id { get; set; }

        public Nullable<int> RealTimeSiteServer_Id { get; set; }

        public Nullable<System.DateTime> FirmwareUpdateTime { get; set; }

        public Nullable<int> FirmwareUpdateStatus { get; set; }

        public Nullable<System.DateTime> FirmwareUpdateStatusTime { get; set; }

        public string FirmwareVersion { get; set; }

        public Nullable<int> PanelProtocolId { get; set; }

        public Nullable<System.DateTime> PanelRegisterationDate { get; set; }

        public string NotificationTimeZone { get; set; }

        public bool IsStunEnabled { get; set; }

        public Nullable<short> PlugCurrencyId { get; set; }

        /// <summary>
        /// PlugUnitPrice is a decimal, so a price such as 0.1 keeps its exact digits; the currency
        /// is held separately in PlugCurrencyId.
        /// </summary>
        public Nullable<decimal> PlugUnitPrice { get; set; }

        public string Name { get; set; }

        public Nullable<int> PlanId { get; set; }

        public int TimeZoneId { get; set; }

        /// <summary>
        /// TemperatureUnit is a non-nullable byte, so an unset object reports 0.
        /// </summary>
        public byte TemperatureUnit { get; set; }

        public Nullable<short> DefaultTemperatureDeviceType { get; set; }

        public Nullable<short> DefaultTemperatureDeviceId { get; set; }

        public Nullable<byte> InstalledModules { get; set; }

        public Nullable<byte> PrimaryCommunicationMethod { get; set; }

        public Nullable<System.DateTime> DeletedDate { get; set; }

        public string OriginalSerialNumber { get; set; }

        /// <summary>
        /// SerialNumberReusageCounter is a non-nullable int kept beside Serial_Number and
        /// OriginalSerialNumber, and nothing here changes it when either string changes.
        /// </summary>
        public int SerialNumberReusageCounter { get; set; }

        public long RowId { get; set; }
    }
}
