/*
 * Main record for one panel, keyed by Panel_ID, with identity, hardware versions, module switches,
 * timers, per-channel communication settings, network credentials, firmware state, time zone and
 * deletion data. Most settings are nullable, so null means no value stored and is distinct from
 * false or zero. The panel links one-to-one to Panel_Version, and one-to-many to its
 * configurations, messages and suspension periods.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class Panel_Info
{
    public int Panel_ID { get; set; }

    /// <summary>
    /// Group and installation are optional links; a panel can exist without either.
    /// </summary>
    public int? GroupId { get; set; }

    public int? Installation_Id { get; set; }

    /// <summary>
    /// Unlike most fields, type code and status are non-nullable and always carry a value.
    /// </summary>
    public short Panel_Type_Code { get; set; }

    public byte Panel_Status { get; set; }

    public string Serial_Number { get; set; }

    /// <summary>
    /// Each CPU and CPLD version is a byte (0–255) with its own optional date, so a version can be
    /// known without its date.
    /// </summary>
    public byte? CPU_A_Version { get; set; }

    public DateTime? CPU_A_Version_Date { get; set; }

    public byte? CPU_C_Version { get; set; }

    public DateTime? CPU_C_Version_Date { get; set; }

    public byte? CPLD_Version { get; set; }

    public DateTime? CPLD_Version_Date { get; set; }

    /// <summary>
    /// Manufacturer code, year and week are bytes, so each holds only 0–255.
    /// </summary>
    public byte? Manufacturer_Code { get; set; }

    public byte? Manufacturing_Year { get; set; }

    public byte? Manufacturing_Week { get; set; }

    /// <summary>
    /// Nullable flags: null means the setting was never stored, which differs from false.
    /// </summary>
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

    /// <summary>
    /// Entry and exit timers come in pairs: full arm, three part-arm modes and perimetral, each a
    /// nullable short.
    /// </summary>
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

    /// <summary>
    /// Held as a string, while the timeout and range beside it are bytes.
    /// </summary>
    public string Delay220_Rand { get; set; }

    public byte? Delay220_timeout { get; set; }

    public byte? Delay220_Range { get; set; }

    /// <summary>
    /// Each channel (SMS, GPRS, GSM data, PSTN) has the same four settings: ACK timeout, number of
    /// retries, retry timeout and minimum level.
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

    /// <summary>
    /// One cycle byte per channel, in the same channel order as the retry settings above.
    /// </summary>
    public byte? Cycle_SMS { get; set; }

    public byte? Cycle_GSM_Data { get; set; }

    public byte? Cycle_GPRS { get; set; }

    public byte? Cycle_PSTN { get; set; }

    public string GSM_SIM_Center_Phone_Number { get; set; }

    public short? GSM_SIM_Pin_Code { get; set; }

    public string GSM_SIM_Number_Data { get; set; }

    public string GSM_SIM_Number_Voice { get; set; }

    /// <summary>
    /// Port is a string, not a number, so it is not range-checked here.
    /// </summary>
    public string Tcp_IPAddress { get; set; }

    public string Tcp_Port { get; set; }

    public short? CMS_DTMF_Code { get; set; }

    public short? Duress_PIN_Code { get; set; }

    public DateTime? Server_Date_Time { get; set; }

    public int? Periodic_Test_period { get; set; }

    /// <summary>
    /// Four APN sets of the same shape: the GPRS user set, then Test, Comfort and Security, each
    /// with APN, user name and password strings.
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
    /// Non-nullable, unlike Last_Connect_Date and Last_Communication, so every row has an update
    /// date.
    /// </summary>
    public DateTime Last_Update_Date { get; set; }

    public byte? Panel_Internal_Status { get; set; }

    public DateTime? Panel_Internal_Status_Update_Date { get; set; }

    public short? Operative_Code { get; set; }

    public DateTime? Last_Communication { get; set; }

    public int? RealTimeSite_Id { get; set; }

    public int? RealTimeSiteServer_Id { get; set; }

    /// <summary>
    /// Firmware update time, status code, status time and version string are each optional and set
    /// separately.
    /// </summary>
    public DateTime? FirmwareUpdateTime { get; set; }

    public int? FirmwareUpdateStatus { get; set; }

    public DateTime? FirmwareUpdateStatusTime { get; set; }

    public string FirmwareVersion { get; set; }

    public int? PanelProtocolId { get; set; }

    public DateTime? PanelRegisterationDate { get; set; }

    public string NotificationTimeZone { get; set; }

    /// <summary>
    /// Non-nullable, so a STUN setting is always stored.
    /// </summary>
    public bool IsStunEnabled { get; set; }

    public short? PlugCurrencyId { get; set; }

    /// <summary>
    /// Decimal price paired with a short currency id; both are optional.
    /// </summary>
    public decimal? PlugUnitPrice { get; set; }

    public string Name { get; set; }

    public int? PlanId { get; set; }

    /// <summary>
    /// Time zone id and temperature unit are required; the default temperature device type and id
    /// are optional shorts.
    /// </summary>
    public int TimeZoneId { get; set; }

    public byte TemperatureUnit { get; set; }

    public short? DefaultTemperatureDeviceType { get; set; }

    public short? DefaultTemperatureDeviceId { get; set; }

    public byte? InstalledModules { get; set; }

    public byte? PrimaryCommunicationMethod { get; set; }

    /// <summary>
    /// Null means no deletion date is recorded.
    /// </summary>
    public DateTime? DeletedDate { get; set; }

    public string OriginalSerialNumber { get; set; }

    /// <summary>
    /// Non-nullable counter beside OriginalSerialNumber.
    /// </summary>
    public int SerialNumberReusageCounter { get; set; }

    /// <summary>
    /// One-to-one link to the version row sharing this Panel_ID.
    /// </summary>
    public virtual Panel_Version Panel_Version { get; set; }

    /// <summary>
    /// The three collections start as empty sets, so they are not null on a new instance.
    /// </summary>
    public virtual ICollection<PanelConfigurations> PanelConfigurations { get; set; } = new HashSet<PanelConfigurations>();

    public virtual ICollection<PanelMessages> PanelMessages { get; set; } = new HashSet<PanelMessages>();

    public virtual ICollection<PanelSuspendList> PanelSuspendList { get; set; } = new HashSet<PanelSuspendList>();
}
