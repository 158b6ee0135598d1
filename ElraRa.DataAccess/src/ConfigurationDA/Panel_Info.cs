/*
 * Maps one panel's stored record: identity and status, hardware and firmware versions, per-channel
 * communication settings, timers, credentials, timestamps and plan details. It also navigates to
 * two related Panel_Info objects and to the panel's messages, and holds data only.
 */
using System;
using System.Collections.Generic;

#nullable disable
namespace ElraRa.DataAccess.ConfigurationDA;

/// <summary>
/// Nullable reference annotations are disabled for the file, so every string property may hold null
/// without a warning. Value types marked with ? accept null; the others always carry a value,
/// defaulting to 0, false or DateTime.MinValue when unset.
/// </summary>
public class Panel_Info
{
    public int Panel_ID { get; set; }

    public int? GroupId { get; set; }

    public int? Installation_Id { get; set; }

    public short Panel_Type_Code { get; set; }

    public byte Panel_Status { get; set; }

    public string Serial_Number { get; set; }

    /// <summary>
    /// Each CPU and CPLD version is a single byte, 0 to 255, paired with a nullable date of its
    /// own.
    /// </summary>
    public byte? CPU_A_Version { get; set; }

    public DateTime? CPU_A_Version_Date { get; set; }

    public byte? CPU_C_Version { get; set; }

    public DateTime? CPU_C_Version_Date { get; set; }

    public byte? CPLD_Version { get; set; }

    public DateTime? CPLD_Version_Date { get; set; }

    public byte? Manufacturer_Code { get; set; }

    /// <summary>
    /// Year and week are one byte each, limiting them to 0 to 255.
    /// </summary>
    public byte? Manufacturing_Year { get; set; }

    public byte? Manufacturing_Week { get; set; }

    public bool? Enable_PSTN_Module { get; set; }

    public bool? Enable_GSM_Module { get; set; }

    public bool? Enable_Silent_Panic { get; set; }

    public bool? Enable_SIM_Pin_Code { get; set; }

    public bool? Enable_SIM_Center { get; set; }

    public short? Beep_Level { get; set; }

    public short? Internal_Siren_sound_Level { get; set; }

    public short? Internal_Siren_Duration { get; set; }

    public byte? PSTN_Answering_Policy { get; set; }

    public byte? Number_of_Rings_for_PSTN_answer { get; set; }

    public bool? X10_House_Code { get; set; }

    public bool? Flash_Mode { get; set; }

    public byte? Flash_Threshold_Low { get; set; }

    public byte? Flash_Threshold_High { get; set; }

    public bool? OTA_Enabled { get; set; }

    public bool? OTA_Crop_Enabled { get; set; }

    public bool? PET_Detection { get; set; }

    public short? Full_Entry_Timer { get; set; }

    public short? Full_Exit_Timer { get; set; }

    public short? Part_Arm1_Entry_timer { get; set; }

    public short? Part_Arm1_Exit_Timer { get; set; }

    public short? Part_Arm2_Entry_timer { get; set; }

    public short? Part_Arm2_Exit_Timer { get; set; }

    public short? Part_Arm3_Entry_timer { get; set; }

    public short? Part_Arm3_Exit_Timer { get; set; }

    public short? Perimetral_Entry_Timer { get; set; }

    public short? Perimetral_Exit_Timer { get; set; }

    public string Delay220_Rand { get; set; }

    public byte? Delay220_timeout { get; set; }

    public byte? Delay220_Range { get; set; }

    /// <summary>
    /// SMS, GPRS, GSM data and PSTN each repeat the same pattern: acknowledgement timeout, retry
    /// count, retry timeout and minimum level, all nullable bytes.
    /// </summary>
    public byte? SMS_ACK_Timeout { get; set; }

    public byte? SMS_Number_of_Retries { get; set; }

    public byte? SMS_Retry_Timeout { get; set; }

    public byte? SMS_Min_GSM_Level { get; set; }

    public byte? GPRS_ACK_Timeout { get; set; }

    public byte? GPRS_Number_of_Retries { get; set; }

    public byte? GPRS_Retry_Timeout { get; set; }

    public byte? GPRS_Min_GSM_Level { get; set; }

    public byte? GSM_Data_ACK_Timeout { get; set; }

    public byte? GSM_Data_Number_of_Retries { get; set; }

    public byte? GSM_Data_Retry_Timeout { get; set; }

    public byte? GSM_Data_Min_GSM_Level { get; set; }

    public byte? GSM_Voice_Min_Level { get; set; }

    public byte? PSTN_ACK_Timeout { get; set; }

    public byte? PSTN_Number_of_Retries { get; set; }

    public byte? PSTN_Retry_Timeout { get; set; }

    public byte? PSTN_Min_Line_Level { get; set; }

    public byte? PSTN_Protocol_Code { get; set; }

    public string PSTN_Number { get; set; }

    public byte? Cycle_SMS { get; set; }

    public byte? Cycle_GSM_Data { get; set; }

    public byte? Cycle_GPRS { get; set; }

    public byte? Cycle_PSTN { get; set; }

    public string GSM_SIM_Center_Phone_Number { get; set; }

    /// <summary>
    /// PIN and DTMF codes are stored as short integers rather than text, within -32768 to 32767.
    /// </summary>
    public short? GSM_SIM_Pin_Code { get; set; }

    public string GSM_SIM_Number_Data { get; set; }

    public string GSM_SIM_Number_Voice { get; set; }

    /// <summary>
    /// Address and port are both strings, so no numeric range is enforced on the port here.
    /// </summary>
    public string Tcp_IPAddress { get; set; }

    public string Tcp_Port { get; set; }

    public short? CMS_DTMF_Code { get; set; }

    public short? Duress_PIN_Code { get; set; }

    public DateTime? Server_Date_Time { get; set; }

    public int? Periodic_Test_period { get; set; }

    /// <summary>
    /// Four sets of APN, user name and password strings: the user's own, then the Test, Comfort and
    /// Security configurations.
    /// </summary>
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

    public DateTime? Last_Connect_Date { get; set; }

    /// <summary>
    /// Last_Update_Date is the only non-nullable date column, so it always carries a value,
    /// DateTime.MinValue if never assigned.
    /// </summary>
    public DateTime Last_Update_Date { get; set; }

    public byte? Panel_Internal_Status { get; set; }

    public DateTime? Panel_Internal_Status_Update_Date { get; set; }

    public short? Operative_Code { get; set; }

    public DateTime? Last_Communication { get; set; }

    public int? RealTimeSite_Id { get; set; }

    public int? RealTimeSiteServer_Id { get; set; }

    public DateTime? FirmwareUpdateTime { get; set; }

    public int? FirmwareUpdateStatus { get; set; }

    public DateTime? FirmwareUpdateStatusTime { get; set; }

    public string FirmwareVersion { get; set; }

    public int? PanelProtocolId { get; set; }

    public DateTime? PanelRegisterationDate { get; set; }

    public string NotificationTimeZone { get; set; }

    /// <summary>
    /// Required flag, false unless set, unlike the nullable Enable_ and other bool? switches above.
    /// </summary>
    public bool IsStunEnabled { get; set; }

    public short? PlugCurrencyId { get; set; }

    public decimal? PlugUnitPrice { get; set; }

    public string Name { get; set; }

    public int? PlanId { get; set; }

    /// <summary>
    /// TimeZoneId and TemperatureUnit are required, while NotificationTimeZone above is an optional
    /// string.
    /// </summary>
    public int TimeZoneId { get; set; }

    public byte TemperatureUnit { get; set; }

    public short? DefaultTemperatureDeviceType { get; set; }

    public short? DefaultTemperatureDeviceId { get; set; }

    public byte? InstalledModules { get; set; }

    public byte? PrimaryCommunicationMethod { get; set; }

    public DateTime? DeletedDate { get; set; }

    public string OriginalSerialNumber { get; set; }

    public int SerialNumberReusageCounter { get; set; }

    /// <summary>
    /// Both navigations point back to the Panel_Info type itself; they are virtual, so a derived
    /// type can override them.
    /// </summary>
    public virtual Panel_Info Panel_Info1 { get; set; }

    public virtual Panel_Info Panel_Info2 { get; set; }

    /// <summary>
    /// Initialised to an empty HashSet, so a newly built Panel_Info never starts with a null
    /// message collection.
    /// </summary>
    public virtual ICollection<PanelMessage> PanelMessages { get; set; } = new HashSet<PanelMessage>();
}
