/*
 * Holds the details of one installation account as a plain mutable object behind
 * IInstallationAccount. Every property reads and writes its own private field, with no validation
 * or shared logic. Newtonsoft.Json attributes shape the serialized form: one property is mandatory
 * under a fixed JSON name, and two are kept out of the JSON entirely.
 */
using Newtonsoft.Json;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Interfaces.Users;

namespace BL.Maintenance.ADLAccounts;

public class InstallationAccount : IInstallationAccount
{
    private string _accountNumber;
    private string _name;
    private string _address;
    private string _homePhone;
    private bool _hasPets;
    private string _installationNotes;
    private string _simNumber;
    private string _landlineNumber;
    private IPanelConfigurationCommunicationModule _communicationModules;
    /// <summary>
    /// As a non-nullable int, the panel id is 0 until assigned, so an unset id cannot be told apart
    /// from a real id of 0.
    /// </summary>
    private int _panelId;
    private string _panelSerialNumber;
    private string _serviceProviderSerialNumber;
    /// <summary>
    /// Nullable, so a missing DTMF code stays null instead of becoming 0, and callers can tell "no
    /// code" from a code of 0.
    /// </summary>
    private int? _dtmfCode;
    private string _timeZone;
    private string _serviceProviderAccountNumber;
    private bool _isReadOnly;
    private IUserPermissionResponse _permissions;
    private bool _supportActiveService;
    private bool _enableActiveService;
    private bool _allowEmergencyPhoneModifications;
    private string _servicePackageCode;
    private bool _supportDeviceSync;
    /// <summary>
    /// Until assigned, this holds the enum's underlying value 0, whether or not a named member has
    /// that value.
    /// </summary>
    private PanelDeviceTypes _deviceType;
    private string _firmwareVersion;

    public string AccountNumber 
    { 
        get { return _accountNumber; }
        set { _accountNumber = value; }
    }
    public string Name 
    { 
        get { return _name; }
        set { _name = value; }
    }
    public string Address
    { 
        get { return _address; }
        set { _address = value; }
    }
    public string HomePhone 
    { 
        get { return _homePhone; }
        set { _homePhone = value; }
    }
    public bool HasPets { get { return _hasPets; } set { _hasPets = value; } }

    public string InstallationNotes 
    { 
        get { return _installationNotes; }
        set { _installationNotes = value; }
    }
    public string SimNumber 
    { 
        get { return _simNumber; }
        set { _simNumber = value; }
    }
    public string LandlineNumber 
    { 
        get { return _landlineNumber; }
        set { _landlineNumber = value; }
    }
    public IPanelConfigurationCommunicationModule CommunicationModules 
    { 
        get { return _communicationModules; }
        set { _communicationModules = value; }
    }
    public int PanelId 
    { 
        get { return _panelId; }
        set { _panelId = value; }
    }
    public string PanelSerialNumber 
    { 
        get { return _panelSerialNumber; }
        set { _panelSerialNumber = value; }
    }
    public string ServiceProviderSerialNumber 
    { 
        get { return _serviceProviderSerialNumber; }
        set { _serviceProviderSerialNumber = value; }
    }
    public int? DTMFCode
    {
        get { return _dtmfCode; }
        set { _dtmfCode = value; }
    }
    public string TimeZone 
    { 
        get { return _timeZone; }
        set { _timeZone = value; }
    }
    /// <summary>
    /// With Required.Always, Newtonsoft throws a JsonSerializationException when deserializing JSON
    /// that lacks this property or gives it null. It also throws when serializing an instance whose
    /// value is null. The explicit name fixes the JSON key regardless of serializer naming
    /// settings.
    /// </summary>
    [JsonProperty("serviceProviderAccountNumber", Required = Required.Always)]
    public string ServiceProviderAccountNumber
    {
        get { return _serviceProviderAccountNumber; }
        set { _serviceProviderAccountNumber = value; }
    }
    /// <summary>
    /// Ignored in both directions, so after a JSON round trip this is false whatever it was before.
    /// </summary>
    [JsonIgnore]
    public bool IsReadOnly { get { return _isReadOnly; } set { _isReadOnly = value; } }
    /// <summary>
    /// Also excluded from JSON, so a deserialized account has null Permissions until code sets
    /// them.
    /// </summary>
    [JsonIgnore]
    public IUserPermissionResponse Permissions { get { return _permissions; } set { _permissions = value; } }
    public bool SupportActiveService { get { return _supportActiveService; } set { _supportActiveService = value; } }
    public bool EnableActiveService { get { return _enableActiveService; } set { _enableActiveService = value; } }
    public bool AllowEmergencyPhoneModifications { get { return _allowEmergencyPhoneModifications; } set { _allowEmergencyPhoneModifications = value; } }
    /// <summary>
    /// A string with no format check, so null and empty are both accepted.
    /// </summary>
    public string ServicePackageCode { get { return _servicePackageCode; } set { _servicePackageCode = value; } }
    public bool SupportDeviceSync { get { return _supportDeviceSync; } set { _supportDeviceSync = value; } }
    public PanelDeviceTypes DeviceType { get { return _deviceType; } set { _deviceType = value; } }
    public string FirmwareVersion { get { return _firmwareVersion; } set { _firmwareVersion = value; } }
}
