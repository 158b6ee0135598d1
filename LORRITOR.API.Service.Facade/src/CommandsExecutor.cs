/*
 * Sends commands to alarm panels and serves the user, device and push-token lookups around them.
 * Each command method first calls PrepareCommand (user path) or PrepareBackofficeCommand
 * (back-office path). That step picks a protocol-specific command factory, reserves a message code
 * in the database and builds a transport envelope. The method then asks the factory for the
 * command body, puts it into the envelope and hands it to SubmitCommandAndGetResult, which sends
 * through an IPanelCommandSendingHandler. The factory and the envelope live in instance fields, so
 * one instance must finish one command, from Prepare to submit, before it starts the next. The
 * remaining methods read and write push tokens, command results, device lists and server time
 * through stored procedures on a lazily created database connector.
 */
namespace LORRITOR.API.Service.Facade
{
    using LORRITOR.Bumblebee.Commands;
    using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
    using LORRITOR.Bumblebee.Common;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using ElraRa.Infrastructure.Configuration;
    using ElraRa.Infrastructure.DataAccess;
    using ElraRa.Infrastructure.Entites;
    using ElraRa.Infrastructure.Enums;
    using ElraRa.Infrastructure.Infrastructure.Ioc;
    using ElraRa.Infrastructure.Interfaces.Api;
    using ElraRa.Infrastructure.Interfaces.Credentials;
    using ElraRa.Infrastructure.Interfaces.Helpers;
    using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
    using ElraRa.Infrastructure.Interfaces.Security;
    using ElraRa.Infrastructure.JsonEntities;
    using ElraRa.Infrastructure.Logging;
    using ElraRa.Infrastructure.Logging.Entites;

    /// <summary>
    /// The instance carries per-command state in _commandFactory and _commandMessage. It also keeps
    /// a connector and a validator that are created once and reused, so one instance serves many
    /// calls but only one command at a time.
    /// </summary>
    public class CommandsExecutor : IFacadeCommandsExecutor
    {
        #region Constructors

        /// <summary>
        /// The constructor reads these settings from configuration. The second argument of each
        /// call is the value used when the key is missing.
        /// </summary>
        public CommandsExecutor()
        {
            // IsCommandsSendingEnabled is a public settable property, so callers can change this
            // starting value of true after construction.
            IsCommandsSendingEnabled = true;
            // The field is readonly, so ICP2 is fixed for the life of the instance once the
            // constructor has run.
            this._defaultPanelProtocol = ProtocolType.ICP2;
            // This language code is later passed to uspWS_GetPanelDevices in GetDevices, so device
            // names come back in the configured language.
            this._languageCode = Config.GetSettingByKey<int>("DefaultLanguageCode", 1);
            // The key is looked up exactly as spelled here, so a configuration entry must match it
            // letter for letter or the default of true is used.
            this._userLockMechanismOn = Config.GetSettingByKey<bool>("UserFailedLoginLockMechansimOn", true);
            // Read once per instance; a later change to configuration takes effect only for new
            // instances.
            this._udpCommandServiceEnabled = Config.GetSettingByKey<bool>("UDPCommandsServiceEnabled", true);
            // The default of false applies whenever the StunLoggingEnabled key is missing from
            // configuration.
            this._stunLoggingEnabled = Config.GetSettingByKey<bool>("StunLoggingEnabled", false);
            // StunFailed starts as true for every new instance.
            this.StunFailed = true;
        }

        #endregion

        #region Constants

        /// <summary>
        /// The logger is created once per instance.
        /// </summary>
        private readonly Logger _logger = new Logger(typeof(CommandsExecutor), ElraRaLogicalUnit.Backend);

        /// <summary>
        /// Field initializers run before the constructor body, so this handler is resolved from the
        /// container as soon as the instance is created, unlike the validator and the connector,
        /// which wait for their first use. ControlLockDeviceStatusCommand draws its random lock PIN
        /// from it.
        /// </summary>
        private readonly ISecurityTokenHandler _securityTokenHandler = IocManager.Instance.Resolve<ISecurityTokenHandler>();

        /// <summary>
        /// Zero is used in two forms: as the text "0" in the AcsId, CallerId and ReceiveLineId
        /// envelope fields, and as an integer argument to ForceArm, PartDisarm, Disarm and
        /// PhotoVideoUserRequest.
        /// </summary>
        public const int DefaultIsAcsEnabled = 0;

        /// <summary>
        /// This public constant holds TordaNixIP. It is separate from the readonly instance field
        /// _defaultPanelProtocol, which the constructor sets to ICP2.
        /// </summary>
        public const ProtocolType DefaultPanelProtocol = ProtocolType.TordaNixIP;

        /// <summary>
        /// GetCameras makes one GetDevices call for each entry, in this order, passing each
        /// DeviceType's underlying integer as the filter. Adding a type here adds one credentials
        /// check and one database query to every GetCameras call.
        /// </summary>
        public static readonly DeviceType[] CameraTypes =
        {
            DeviceType.IndoorCamera, DeviceType.DoorbellCamera, DeviceType.OutdoorCamera,
            DeviceType.Excamera, DeviceType.IndoorCam360, DeviceType.Outdoor3mpxCam
        };

        #endregion

        #region Properties

        /// <summary>
        /// The constructor sets this to true, and any holder of the instance can change it.
        /// </summary>
        public bool IsCommandsSendingEnabled { get; set; }

        /// <summary>
        /// Protected, so only this class and types derived from it can read or change the flag.
        /// </summary>
        protected bool StunFailed { get; set; }

        /// <summary>
        /// The connector is created lazily on first access and then reused. It uses the
        /// "HealthcareConnectionString" connection.
        /// </summary>
        private IDatabaseConnector DatabaseConnector
        {
            get
            {
                if (_databaseConnector == null)
                {
                    var databaseManager = new DatabaseManager();
                    // Every stored-procedure call in this class goes through the connector created
                    // here from the named connection, and the instance keeps it for all later
                    // calls.
                    _databaseConnector = databaseManager.GetDataBaseConnector("HealthcareConnectionString");
                }

                return _databaseConnector;
            }
        }
                        
        /// <summary>
        /// The validator is resolved from the container the first time it is used and then kept for
        /// later calls.
        /// </summary>
        private ICredentialsValidator CredentialsValidator => _credentialsValidator ?? (_credentialsValidator = IocManager.Instance.Resolve<ICredentialsValidator>());

        #endregion

        #region Variables

        /// <summary>
        /// Backing field for CredentialsValidator. It stays null until the first validation;
        /// ValidateCredentialsServerResult and ValidateCredentialsUserResult then share the
        /// resolved instance.
        /// </summary>
        private ICredentialsValidator _credentialsValidator;

        /// <summary>
        /// Backing field for DatabaseConnector. It stays null until the first database call.
        /// </summary>
        private IDatabaseConnector _databaseConnector;

        /// <summary>
        /// Factory chosen by the most recent Prepare call from the panel's protocol. Shared
        /// commands are called through this base type, and the SYSANO-only commands cast it to
        /// SYSANOCommandsFactory. Each factory the Prepare methods create can be assigned to this
        /// type.
        /// </summary>
        private TordaNixCommandsFactory _commandFactory;

        /// <summary>
        /// Envelope built by the most recent successful Prepare call. The command methods set its
        /// Command, and SubmitCommandAndGetResult sends it. A second Prepare before the submit
        /// replaces the envelope and its transport details.
        /// </summary>
        private CommandMessage _commandMessage;

        /// <summary>
        /// Readonly and set to ICP2 by the constructor; no later code can change it.
        /// </summary>
        private readonly ProtocolType _defaultPanelProtocol;

        /// <summary>
        /// Language code passed to uspWS_GetPanelDevices. It is read once in the constructor and
        /// defaults to 1.
        /// </summary>
        private readonly int _languageCode;

        /// <summary>
        /// The value of isForced that makes Arm send ForceArm in place of the partition-based arm
        /// commands.
        /// </summary>
        private const int Forced = 1;

        /// <summary>
        /// Filled from the UserFailedLoginLockMechansimOn key, default true.
        /// </summary>
        private readonly bool _userLockMechanismOn;

        /// <summary>
        /// Filled from the UDPCommandsServiceEnabled key, default true.
        /// </summary>
        private readonly bool _udpCommandServiceEnabled;

        /// <summary>
        /// Filled from the StunLoggingEnabled key, default false.
        /// </summary>
        private readonly bool _stunLoggingEnabled;

        #endregion

        #region CommandsExecutor_Methods

        /// <summary>
        /// Validate credentials.
        /// </summary>
        public ServersResult ValidateCredentials(string email, string password, string pinCode, string phoneType)
        {
            // PanelId 0 validates the user without tying the check to a particular panel.
            return ValidateCredentialsServerResult(new Credential
            {
                Email = email,
                Password = password,
                PinCode = pinCode,
                PanelId = 0
            }, false);
        }
        
        /// <summary>
        /// This ignores panelId and always selects TcpService with a null phone number. The
        /// overloads that call it therefore send with no control panel address.
        /// </summary>
        public CommunicationChannelType GetPanelPreferedSendingMethod(int panelId, out string phoneNumber)
        {
            // C# requires an out parameter to be assigned before the return, so phoneNumber gets
            // null here even though the channel is fixed.
            phoneNumber = null;
            return CommunicationChannelType.TcpService;
        }

        /// <summary>
        /// This reserves the next message code for a panel through the uspWS_GetNewMessageCode
        /// procedure. It returns false when no row comes back or when either id column is null,
        /// DBNull or empty. On false, the out value keeps its empty defaults.
        /// </summary>
        public bool GetNewMessageCode(int panelId, string userId, string phoneTypeId, out CommandMessageId commandMessageId)
        {
            // The out value is set to empty defaults before the try. A false return then hands the
            // caller a non-null object, and the finally block always has something to log.
            commandMessageId = new CommandMessageId();
            commandMessageId.PanelMessageId = string.Empty;
            commandMessageId.GuidMessageId = Guid.Empty;
            commandMessageId.PanelDecMessageId = 0;

            // resultGuid starts as Guid.Empty; Guid.TryParse below also writes Guid.Empty into it
            // when the text does not parse.
            Guid resultGuid = Guid.Empty;

            try
            {
                _logger.DebugMethodEntrance("GetNewMessageCode", panelId, Guid.Empty, Guid.Empty, userId, phoneTypeId);

                // The procedure receives panelId, userId and phoneTypeId in that order. The using
                // block disposes the reader on every exit from it, including both return
                // statements and an exception from int.Parse.
                using (var reader = DatabaseConnector.ExecuteReader("uspWS_GetNewMessageCode", panelId, userId, phoneTypeId))
                {
                    // Both columns must hold non-empty values before either one is parsed.
                    // Otherwise the method returns false and leaves the defaults in place.
                    if (!reader.Read() || reader["PanelMessageId"] == null || reader["PanelMessageId"].Equals(DBNull.Value)
                        || reader["PanelMessageId"].ToString() == "" || reader["GuidMessageId"] == null
                        || reader["GuidMessageId"].Equals(DBNull.Value) || reader["GuidMessageId"].ToString() == "")
                    {
                        return false;
                    }

                    // An unparsable GUID leaves Guid.Empty while the method still returns true.
                    Guid.TryParse(reader["GuidMessageId"].ToString(), out resultGuid);
                    commandMessageId.GuidMessageId = resultGuid;
                    // int.Parse throws when PanelMessageId is not a decimal integer. The finally
                    // block still logs the exit.
                    commandMessageId.PanelDecMessageId = int.Parse(reader["PanelMessageId"].ToString());
                    // The panel code is the decimal id as uppercase hex, padded to at least three
                    // digits. For example, 26 becomes "01A" and 4095 becomes "FFF". Values from
                    // 4096 up give four or more digits, such as "1000".
                    commandMessageId.PanelMessageId = string.Format("{0:X3}", commandMessageId.PanelDecMessageId);

                    // Only the first row is read. On success both ids hold the values from that
                    // row, for example PanelDecMessageId 26, PanelMessageId "01A" and the parsed
                    // GUID.
                    return true;
                }
            }
            finally
            {
                // The exit log receives commandMessageId as it stands, so a false return logs the
                // empty defaults, an empty string, Guid.Empty and 0.
                _logger.DebugMethodExit("GetNewMessageCode", userId, panelId, phoneTypeId, commandMessageId);
            }
        }

        /// <summary>
        /// This validates the user against the panel, chooses the command factory from the panel's
        /// protocol, reserves a message code and builds the transport envelope. It stores the
        /// factory and the message in instance fields. The caller must then set Command and submit
        /// on the same instance before any other Prepare call overwrites them.
        /// </summary>
        private ResponseCode PrepareCommand(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, out string dtmfCode, out CommandMessageId commandMessageId, out int? userId, out int? panelUserId)
        {
            // C# requires every out parameter to be assigned before any return. These two start as
            // null and empty so that the early returns below, for failed validation or a missing
            // DTMF code, still give the caller defined values.
            commandMessageId = null;
            dtmfCode = "";

            try
            {
                _logger.DebugMethodEntrance("PrepareCommand", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber);

                // Validation runs with checkPanelConnection set to false and with the real panelId
                // in the credential. The DTMF code and protocol used further down are read from
                // the panel data of this same result.
                var validateServersResult = ValidateCredentialsUserResult(new Credential
                {
                    Email = email,
                    Password = password,
                    PinCode = pinCode,
                    PanelId = panelId
                }, false);

                // The out parameters are assigned before the response check so they have values on
                // every return path. PanelUserId falls back to 0 when it is missing.
                userId = validateServersResult.UserData.UserId;
                panelUserId = validateServersResult.UserData.PanelUserId ?? 0;

                // On failure the validator's response code goes back unchanged, and
                // _commandFactory and _commandMessage are left as the previous command set them.
                // Callers therefore must not touch the fields unless this method returned Success.
                if (validateServersResult.Response != ResponseCode.Success)
                {
                    return validateServersResult.Response;
                }

                // The DTMF code comes from the validated panel data, else from the panel's stored
                // code (uspWS_GetPanelDtmfCode). When it is null the method
                // returns PanelDtmfCodeNotFound before any protocol or message-code work is done.
                if ((dtmfCode = (validateServersResult.PanelData.CmsDtmfCode != null)
                        ? validateServersResult.PanelData.CmsDtmfCode.ToString()
                        : GetPanelDtmfCode(panelId)) == null)
                {
                    return ResponseCode.PanelDtmfCodeNotFound;
                }

                // The DTMF code is left-padded with zeros to four characters. For example, "12"
                // becomes "0012". A code that already has four or more characters is left
                // unchanged.
                dtmfCode = dtmfCode.PadLeft(4, '0');

                // Only the protocols listed here have a factory. Any other value is logged and
                // thrown rather than returned as a response code.
                switch (validateServersResult.PanelData.PanelProtocolType)
                {
                    // Both SYSANO variants share one factory. Only panels with these two protocols
                    // can run the command methods that cast _commandFactory to
                    // SYSANOCommandsFactory.
                    case ProtocolType.SYSANO:
                    case ProtocolType.Sysano3500:
                        {
                            _commandFactory = new LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory();
                        }

                        break;

                    // SDESV3 is matched only on this user path; the back-office switch has no case
                    // for it.
                    case ProtocolType.SDESV3:
                        {
                            _commandFactory = new LORRITOR.Bumblebee.Commands.SDESV3.Protocol.SDESv3CommandsFactory();
                        }
                        break;

                    // ICP2 maps to EhcpCommandsFactory, the factory the back-office path ends up
                    // using as well.
                    case ProtocolType.ICP2:
                        {
                            _commandFactory = new LORRITOR.Bumblebee.Commands.EHCP_Protocol.EhcpCommandsFactory();
                        }

                        break;

                    // TordaNixIP, the value of the DefaultPanelProtocol constant, maps to
                    // SELRIZACommandsFactory.
                    case ProtocolType.TordaNixIP:
                        {
                            _commandFactory = new LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.SELRIZACommandsFactory();
                        }

                        break;
                    default:

                        var ex = new Exception("Panel's Protocol was invalid");
                        _logger.ErrorWithoutException("PrepareCommand", "Panel's Protocol was invalid", email, phoneType, communicationChannelType, phoneNumber);
                        // The throw leaves before GetNewMessageCode runs, so no message code is
                        // reserved for a panel with an unmatched protocol. The finally block still
                        // logs the exit.
                        throw ex;
                }

                // The user id is formatted with the invariant culture, so the stored procedure
                // receives plain digits whatever the server locale is.
                if (!GetNewMessageCode(panelId, validateServersResult.UserData.UserId.ToString(CultureInfo.InvariantCulture), phoneType, out commandMessageId))
                {
                    // A missing message code is reported as NotequalTrasportPanel. Nothing has
                    // been sent at this point.
                    return ResponseCode.NotequalTrasportPanel;
                }

                // A new message is built for every command. The ACS, caller and receive-line
                // fields all carry DefaultIsAcsEnabled as text, which is "0".
                _commandMessage = new CommandMessage
                {
                    TransportInformation = new TransportInformation
                    {
                        TimeStamp = DateTimeService.Get(DateTimeProviderTypeEnum.Utc).Value,
                        AcsId = DefaultIsAcsEnabled.ToString(CultureInfo.InvariantCulture),
                        ControlPanelAddress = phoneNumber,
                        CallerId = DefaultIsAcsEnabled.ToString(CultureInfo.InvariantCulture),
                        MessageId = commandMessageId.GuidMessageId,
                        ReceiveLineId = DefaultIsAcsEnabled.ToString(CultureInfo.InvariantCulture),
                        Transport = communicationChannelType
                    }
                };

                // Success is reached only after validation, the DTMF lookup, the factory choice
                // and the message-code reservation have all worked. _commandMessage has no Command
                // yet; the calling method fills it in.
                return ResponseCode.Success;
            }
            finally
            {
                // The exit log runs on success, on every early return and on the protocol
                // exception. Neither log call includes the password or the PIN.
                _logger.DebugMethodExit("PrepareCommand", email, phoneType, communicationChannelType, phoneNumber);
            }
        }

        /// <summary>
        /// This is the back-office variant. It does no credential check, reads the DTMF code and
        /// protocol by panel id, and reserves the message code with "0" for both the user and the
        /// phone type.
        /// </summary>
        private ResponseCode PrepareBackofficeCommand(int panelId, CommunicationChannelType communicationChannelType, string phoneNumber, out string dtmfCode, out CommandMessageId commandMessageId)
        {
            // Both out values start empty so that the early returns below leave the caller with
            // defined values.
            dtmfCode = string.Empty;
            commandMessageId = null;

            try
            {
                // dtmfCode is logged here while it still holds the empty string set above.
                _logger.DebugMethodEntrance("PrepareBackofficeCommand", panelId, communicationChannelType, phoneNumber, dtmfCode);

                // There is no validated panel data on this path, so the stored code read by panel
                // id is the only source. A panel with no stored code stops here.
                if ((dtmfCode = GetPanelDtmfCode(panelId)) == null)
                {
                    return ResponseCode.PanelDtmfCodeNotFound;
                }

                // Padding matches PrepareCommand, so both paths hand the factory a DTMF code of at
                // least four characters; "7", for example, becomes "0007".
                dtmfCode = dtmfCode.PadLeft(4, '0');

                // GetPanelProtocolCode always returns ICP2, so back-office commands always use
                // EhcpCommandsFactory.
                switch (GetPanelProtocolCode(panelId))
                {
                    case ProtocolType.SYSANO:
                    case ProtocolType.Sysano3500:
                        {
                            _commandFactory = new LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory();
                        }

                        break;

                    case ProtocolType.ICP2:
                        {
                            _commandFactory = new LORRITOR.Bumblebee.Commands.EHCP_Protocol.EhcpCommandsFactory();
                        }

                        break;

                    case ProtocolType.TordaNixIP:
                        {
                            _commandFactory = new LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.SELRIZACommandsFactory();
                        }

                        break;

                    default:
                        var ex = new Exception("Panel's Protocol was invalid");

                        _logger.ErrorWithoutException("PrepareBackofficeCommand", "Panel's Protocol was invalid", panelId, communicationChannelType, phoneNumber, dtmfCode);

                        // As on the user path, an unmatched protocol is logged and thrown before
                        // any message code is reserved.
                        throw ex;
                }

                // "0" is passed as the user id and the phone type because no user is involved in
                // back-office commands.
                if (!GetNewMessageCode(panelId, "0", "0", out commandMessageId))
                {
                    // Back-office callers copy this code into their result as it is; nothing has
                    // been sent.
                    return ResponseCode.NotequalTrasportPanel;
                }

                // Unlike PrepareCommand, this envelope does not set MessageId. The GUID travels
                // only through commandMessageId into the submit call.
                _commandMessage = new CommandMessage
                {
                    TransportInformation = new TransportInformation
                    {
                        TimeStamp = DateTimeService.Get(DateTimeProviderTypeEnum.Utc).Value,
                        AcsId = DefaultIsAcsEnabled.ToString(CultureInfo.InvariantCulture),
                        ControlPanelAddress = phoneNumber,
                        CallerId = DefaultIsAcsEnabled.ToString(CultureInfo.InvariantCulture),                        
                        ReceiveLineId = DefaultIsAcsEnabled.ToString(CultureInfo.InvariantCulture),
                        Transport = communicationChannelType
                    }
                };

                // The envelope's Command is still unset at this point; the back-office method that
                // called this sets it from _commandFactory.
                return ResponseCode.Success;
            }
            finally
            {

                _logger.DebugMethodExit("PrepareBackofficeCommand", panelId, communicationChannelType, phoneNumber, dtmfCode);

            }
        }

        /// <summary>
        /// Bypasses one zone for the given number of hours. hours and deviceId go to the factory
        /// unchanged, with no range check in this method.
        /// </summary>
        public StatusResult BypassZone(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int hours, int deviceId)
        {
            try
            {
                _logger.DebugMethodEntrance("BypassZone", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, hours, deviceId);

                CommandMessageId commandMessageId;
                string dtmfCode;
                int? userId;
                int? panelUserId;

                // PrepareCommand validates the user for this panel, picks the factory, reserves
                // the message code and builds the envelope. Any code other than Success stops the
                // command before anything is sent.
                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    // The failure result carries only the response code, with a null Value and no
                    // message code.
                    return new StatusResult { Response = responseCode, Value = null };
                }

                // The hex PanelMessageId, such as "01A", goes into the panel command, while the
                // GUID travels separately to the send handler and back to the caller.
                _commandMessage.Command = _commandFactory.BypassZone(panelId, dtmfCode, hours, deviceId, commandMessageId.PanelMessageId);

                // The detailed result is returned through the StatusResult type, so its Response
                // is the code the send handler reported.
                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                // The exit is logged on the failure return, on the success return and when the
                // factory or the sender throws.
                _logger.DebugMethodExit("BypassZone", email, phoneType, communicationChannelType, phoneNumber, hours, deviceId);
            }
        }

        /// <summary>
        /// Reverses BypassZone for one device through the same prepare, build and submit sequence.
        /// No duration is involved.
        /// </summary>
        public StatusResult UnbypassZone(string email, string password, string pinCode, int panelId,
                                         string phoneType, CommunicationChannelType communicationChannelType,
                                         string phoneNumber, int deviceId)
        {
            try
            {
                // commandMessageId stays null when validation or the DTMF lookup fails. It holds
                // the reserved codes after a Success, and the empty defaults when no code could be
                // reserved.
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("UnbypassZone", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null
                    };
                }

                // The factory's UnbypassZone takes only the device and the message code, with no
                // hours argument.
                _commandMessage.Command = _commandFactory.UnbypassZone(panelId, dtmfCode, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("UnbypassZone", email, phoneType, communicationChannelType, phoneNumber, deviceId);
            }
        }
                
        /// <summary>
        /// Calls to CMS with a specific color of the screen led 
        /// The color - RED, BLUE,  GREEN,  BLUE_FLASH_1HZ,  BLUE_FLASH_2HZ,  RED_FLASH_1HZ, RED_FLASH_2HZ, YELLOW, Unnoticeable
        /// </summary>
        /// <param name="callStationLedStatus">The color - RED, BLUE,  GREEN,  BLUE_FLASH_1HZ,  BLUE_FLASH_2HZ,  RED_FLASH_1HZ, RED_FLASH_2HZ, YELLOW, Unnoticeable</param>
        public StatusResult CallCMS(string email, string password, string pinCode, int panelId, string phoneType, 
                                    CommunicationChannelType communicationChannelType, string phoneNumber, 
                                    Bumblebee.Common.Types.CallStationLEDStatus callStationLedStatus)
        {
            try
            {
                // Declared before the log call but assigned only by PrepareCommand.
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("CallCMS", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, callStationLedStatus);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                // Validation, the DTMF code, the factory and the message code all come from
                // PrepareCommand, exactly as in the other user commands.
                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // The LED status value is handed to ChangeLEDStatus as given; this method does no
                // mapping or checking of colours.
                _commandMessage.Command = _commandFactory.ChangeLEDStatus(panelId, dtmfCode, callStationLedStatus, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("CallCMS", email, phoneType, communicationChannelType, phoneNumber, callStationLedStatus);
            }
        }

        /// <summary>
        /// Asks the panel to send its events log. It takes the back-office path, so no email,
        /// password or PIN is checked before sending.
        /// </summary>
        public StatusResult SendEventsLog(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType)
        {
            try
            {
                _logger.DebugMethodEntrance("SendEventsLog", panelId, phoneNumber, communicationChannelType);

                CommandMessageId commandMessageId;
                string dtmfCode;

                // PrepareBackofficeCommand reads the DTMF code by panel id, picks the factory from
                // GetPanelProtocolCode and reserves the message code with "0" for user and phone
                // type.
                ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult
                    {
                        Response = responseCode,
                        Value = null
                    };
                }

                // SendEventsLog is called on the base factory type, so no cast is needed.
                _commandMessage.Command = _commandFactory.SendEventsLog(panelId, dtmfCode, commandMessageId.PanelMessageId);

                // The detailed send result is returned through StatusResult, as in the user
                // commands.
                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("SendEventsLog", panelId, phoneNumber, communicationChannelType);
            }
        }

        /// <summary>
        /// Turns periodic events-log shipment on or off. enableEventsLogShipment and
        /// periodicInterval reach the factory unchanged, and the factory decides how the TimeSpan
        /// is encoded.
        /// </summary>
        public StatusResult ConfigureEventsLogShipment(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType, bool enableEventsLogShipment, TimeSpan periodicInterval)
        {
            try
            {
                _logger.DebugMethodEntrance("ConfigureEventsLogShipment", panelId, phoneNumber, communicationChannelType, enableEventsLogShipment, periodicInterval);

                CommandMessageId commandMessageId;
                string dtmfCode;

                // Back-office path: a panel with no stored DTMF code returns PanelDtmfCodeNotFound
                // from here.
                ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult
                    {
                        Response = responseCode,
                        Value = null
                    };
                }

                // The reserved hex code is the last argument here, as in every factory call in
                // this class.
                _commandMessage.Command = _commandFactory.ConfigureEventsLogShipment(panelId, dtmfCode, enableEventsLogShipment, periodicInterval, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ConfigureEventsLogShipment", panelId, phoneNumber, communicationChannelType, enableEventsLogShipment, periodicInterval);
            }
        }

        /// <summary>
        /// Switches a home automation device on or off. The factory method used is
        /// ChangeX10DeviceStatus, which takes status and response before deviceId.
        /// </summary>
        public StatusResult ActivateHomeAutomationDevice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId, Bumblebee.Common.Types.OnOffActivateType status, Bumblebee.Common.Types.OffOnType response)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ActivateHomeAutomationDevice", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId, status, response);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                // A failed check stops the command here, and the shared fields keep the state of
                // the previous command.
                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, 
                                                           out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // Argument order differs from the method signature: the factory takes status and
                // response first, then deviceId, then the message code.
                _commandMessage.Command = _commandFactory.ChangeX10DeviceStatus(panelId, dtmfCode, status, response, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ActivateHomeAutomationDevice", email,
                                         phoneType, communicationChannelType, phoneNumber, deviceId, status,
                                         response);
            }
        }

        /// <summary>
        /// Sets the status of an RF output device. It uses the same prepare and submit steps as
        /// ActivateHomeAutomationDevice but a different factory method.
        /// </summary>
        public StatusResult ChangeRFOutputDeviceStatus(string email, string password, string pinCode, int panelId, 
                                                       string phoneType, CommunicationChannelType communicationChannelType, 
                                                       string phoneNumber, int deviceId, Bumblebee.Common.Types.OnOffActivateType status, Bumblebee.Common.Types.OffOnType response)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ChangeRFOutputDeviceStatus", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId, status, response);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // status, response and deviceId reach the factory in the same order as for X10 and
                // door-lock devices.
                _commandMessage.Command = _commandFactory.ChangeRFOutputDeviceStatus(panelId, dtmfCode, status, response, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ChangeRFOutputDeviceStatus", email, phoneType, communicationChannelType, phoneNumber, deviceId, status,response);
            }
        }

        /// <summary>
        /// Sets the status of a door-lock device through ChangeDoorLockDeviceStatus after the usual
        /// user validation.
        /// </summary>
        public StatusResult ActivateDoorLockDevice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId, Bumblebee.Common.Types.OnOffActivateType status, Bumblebee.Common.Types.OffOnType response)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ActivateDoorLockDevice", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId, status, response);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null
                    };
                }

                // The door-lock command is built with the panel's padded DTMF code and the hex
                // message code.
                _commandMessage.Command = _commandFactory.ChangeDoorLockDeviceStatus(panelId, dtmfCode, status, response, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ActivateDoorLockDevice", email, phoneType, communicationChannelType, phoneNumber, deviceId, status, response);
            }
        }

        /// <summary>
        /// Stops the panel's sirens. The command carries only the panel id, the DTMF code and the
        /// message code.
        /// </summary>
        public StatusResult StopSirens(string email, string password, string pinCode, int panelId, string phoneType,
                                       CommunicationChannelType communicationChannelType, string phoneNumber)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("StopSirens", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult
                    {
                        Response = responseCode,
                        Value = null
                    };
                }

                // StopSirens is available on the base factory type, so it works for every protocol
                // PrepareCommand accepts.
                _commandMessage.Command = _commandFactory.StopSirens(panelId, dtmfCode, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("StopSirens", email, phoneType, communicationChannelType, phoneNumber);
            }
        }

        /// <summary>
        /// Asks the panel to reset through the factory's ResetSystem, after the user has been
        /// validated against the panel.
        /// </summary>
        public StatusResult ResetSystem(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ResetSystem", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // TordaNixResetSystem builds this same factory call.
                _commandMessage.Command = _commandFactory.ResetSystem(panelId, dtmfCode, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ResetSystem", email, phoneType, communicationChannelType, phoneNumber);
            }
        }

        /// <summary>
        /// Puts the panel into IP listening for listeningTime using listeningProtocol. Both values
        /// pass to the factory unchanged.
        /// </summary>
        public StatusResult EntryInIPListening(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int listeningTime, Bumblebee.Common.Types.ListenerType listeningProtocol)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("EntryInIPListening", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, listeningTime, listeningProtocol);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, 
                                                           out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null
                    };
                }

                // The factory method is EnterIPListening; listeningTime is passed as an integer
                // with no unit conversion here.
                _commandMessage.Command = _commandFactory.EnterIPListening(panelId, dtmfCode, listeningTime, listeningProtocol, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("EntryInIPListening", email, phoneType, communicationChannelType, phoneNumber, listeningTime, listeningProtocol);
            }
        }

        /// <summary>
        /// Queries the status of an RF output device. The answer is not read here, because only the
        /// send response code and the GUID come back.
        /// </summary>
        public StatusResult QueryRFOutputDevice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("QueryRFOutputDevice", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // The query command is GetRFDeviceStatus on the base factory type.
                _commandMessage.Command = _commandFactory.GetRFDeviceStatus(panelId, dtmfCode, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("QueryRFOutputDevice", email, phoneType, communicationChannelType, phoneNumber, deviceId);
            }
        }

        /// <summary>
        /// Queries the status of a door-lock device; like the other queries it returns only the
        /// send outcome and the message GUID.
        /// </summary>
        public StatusResult QueryDoorLockDevice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("QueryDoorLockDevice", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    { 
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // GetDoorLockDeviceStatus is built with the same device id the caller passed.
                _commandMessage.Command = _commandFactory.GetDoorLockDeviceStatus(panelId, dtmfCode, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("QueryDoorLockDevice", email, phoneType, communicationChannelType, phoneNumber, deviceId);
            }
        }

        /// <summary>
        /// Moves one device to operational mode by sending the factory's ApproveInstallation
        /// command for that device id.
        /// </summary>
        public StatusResult ChangeToOperationalMode(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ChangeToOperationalMode", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // ApproveInstallation is the factory command behind this method; deviceId selects
                // the device.
                _commandMessage.Command = _commandFactory.ApproveInstallation(panelId, dtmfCode, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ChangeToOperationalMode", email, phoneType, communicationChannelType, phoneNumber, deviceId);
            }
        }

        /// <summary>
        /// Turns the flash of a perimeter device on or off according to changeStatusType.
        /// </summary>
        public StatusResult TurnPerimetralFlash(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId, Bumblebee.Common.Types.ChangeStatusType changeStatusType)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("TurnPerimetralFlash", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId, changeStatusType);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // PerimeterDeviceFlash takes changeStatusType before deviceId.
                _commandMessage.Command = _commandFactory.PerimeterDeviceFlash(panelId, dtmfCode, changeStatusType, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("TurnPerimetralFlash", email, phoneType, communicationChannelType, phoneNumber, deviceId, changeStatusType);
            }
        }

        /// <summary>
        /// Turns the voice of a perimeter device on or off according to changeStatusType. It is the
        /// voice counterpart of TurnPerimetralFlash.
        /// </summary>
        public StatusResult TurnPerimetralVoice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId, Bumblebee.Common.Types.ChangeStatusType changeStatusType)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("TurnPerimetralVoice", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId, changeStatusType);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // PerimeterDeviceVoice uses the same argument order as PerimeterDeviceFlash.
                _commandMessage.Command = _commandFactory.PerimeterDeviceVoice(panelId, dtmfCode, changeStatusType, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("TurnPerimetralVoice", email, phoneType, communicationChannelType, phoneNumber, deviceId, changeStatusType);
            }
        }

        /// <summary>
        /// Requests a security photo or video from one device through PhotoVideoRequestCPA.
        /// </summary>
        public StatusResult RequestSecurityVideo(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("RequestSecurityVideo", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult
                    {
                        Response = responseCode,
                        Value = null
                    };
                }

                // deviceId is passed as an integer; TakeVideo, by contrast, parses its camera id
                // from text.
                _commandMessage.Command = _commandFactory.PhotoVideoRequestCPA(panelId, dtmfCode, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("RequestSecurityVideo", email, phoneType, communicationChannelType, phoneNumber, deviceId);
            }
        }

        /// <summary>
        /// Soft reset command (3 / 90)
        /// </summary>
        public StatusResult TordaNixResetSystem(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber)
        {
            // Same sequence as ResetSystem, with its own log name.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("TordaNixResetSystem", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                            out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult
                    {
                        Response = responseCode,
                        Value = null
                    };
                }

                // The factory call is the same ResetSystem call that the ResetSystem method makes.
                _commandMessage.Command = _commandFactory.ResetSystem(panelId, dtmfCode, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("TordaNixResetSystem", email, phoneType, communicationChannelType, phoneNumber);
            }
        }

        /// <summary>
        /// Starts a photo and video round on one device. It is available only through the SYSANO
        /// factory.
        /// </summary>
        public StatusResult PhotoVideoRound(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("PhotoVideoRound", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, deviceId);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // This cast succeeds only when PrepareCommand picked SYSANOCommandsFactory, which
                // happens for the SYSANO and Sysano3500 protocols. Any other protocol throws
                // InvalidCastException after a message code has already been taken.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).PhotoVideoRound(panelId, dtmfCode, deviceId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("PhotoVideoRound", email, phoneType, communicationChannelType, phoneNumber, deviceId);
            }
        }

        /// <summary>
        /// Sends an alliance call with two alliance numbers and an action. It needs a SYSANO or
        /// Sysano3500 panel, because the factory is cast to SYSANOCommandsFactory.
        /// </summary>
        public StatusResult AllianceCall(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ActionType action, int alliance1, int alliance2)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("AllianceCall", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, alliance1, alliance2);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                              out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // The cast works only when PrepareCommand picked SYSANOCommandsFactory; the
                // message code is already reserved when it runs.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).AllianceCall(panelId, dtmfCode, action, alliance1, alliance2, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("AllianceCall", email, phoneType, communicationChannelType, phoneNumber, action, alliance1, alliance2);
            }
        }

        /// <summary>
        /// CMS DTMF Codes (6 / 16)
        /// </summary>        
        public StatusResult DtmfCode(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.DTMFCodeActionType action, int dtmfCodeParameter)
        {
            // The dtmfCode local is the panel's own padded code. dtmfCodeParameter is the separate
            // value the command carries.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("DtmfCode", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, dtmfCodeParameter);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // Both the panel's DTMF code and dtmfCodeParameter go to the SYSANO factory, the
                // first as the command's access code and the second as the command's data.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).DtmfCode(panelId, dtmfCode, action, dtmfCodeParameter, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("DtmfCode", email, phoneType, communicationChannelType, phoneNumber, action, dtmfCodeParameter);
            }
        }

        /// <summary>
        /// Request Number of Devices (6 / 30)
        /// </summary>
        public StatusResult NumberOfDevices(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.GetNumberOfDevicesType action)
        {
            // Asks for the number of devices of the kind selected by action. Only SYSANO and
            // Sysano3500 panels can build this command.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("NumberOfDevices", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // As in the other SYSANO-only methods, the factory field is cast before the call.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).NumberOfDevices(panelId, dtmfCode, action, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("NumberOfDevices", email, phoneType, communicationChannelType, phoneNumber, action);
            }
        }

        /// <summary>
        /// Jamming - On/Off Feature (6 / 45)
        /// </summary>
        public StatusResult JammingFeature(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.JammingFeatureStateType action)
        {
            // Switches the jamming feature according to action; it needs the SYSANO factory.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("JammingFeature", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);
                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // The JammingFeatureStateType value passes to the factory unchanged.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).JammingFeature(panelId, dtmfCode, action, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("JammingFeature", email, phoneType, communicationChannelType, phoneNumber, action);
            }
        }

        /// <summary>
        /// ProgramPanelConfiguration (6 / 10)
        /// </summary>
        public StatusResult ProgramPanelConfiguration(string email, string password, string pinCode, int panelId, 
                                                      string phoneType, CommunicationChannelType communicationChannelType, 
                                                      string phoneNumber, Bumblebee.Common.Types.ActionType action, int newPanelId, int fullArmEntryTime, int partPerimeterArmEntryTime, 
                                                      int fullArmExitTime, int partPerimeterArmExitTime, int sirenVolume, int sirenTime, 
                                                      int beepVolume, Bumblebee.Common.Types.ReportFaultType faultType, int timeOfDelay)
        {
            // All the timing, volume and fault settings pass to the factory unchanged; this method
            // checks none of their ranges.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ProgramPanelConfiguration", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, newPanelId,
                                            fullArmEntryTime, partPerimeterArmEntryTime, fullArmExitTime, partPerimeterArmExitTime, sirenVolume, sirenTime, beepVolume, faultType, timeOfDelay);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                var result = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType,
                                               phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);
                // Here the prepare result is kept in a var named result; the handling matches the
                // other methods.
                if (result != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = result, 
                        Value = null 
                    };
                }
                                
                // Arguments are passed one per line in the factory's order, ending with the hex
                // message code.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).ProgramPanelConfiguration(                                                                                              
                                                                                                         panelId,
                                                                                                         dtmfCode,
                                                                                                         action,
                                                                                                         newPanelId,
                                                                                                         fullArmEntryTime,
                                                                                                         partPerimeterArmEntryTime,
                                                                                                         fullArmExitTime,
                                                                                                         partPerimeterArmExitTime,
                                                                                                         sirenVolume,
                                                                                                         sirenTime,
                                                                                                         beepVolume,
                                                                                                         faultType,
                                                                                                         timeOfDelay,
                                                                                                         commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                // The exit log lists only the action, not the configuration values logged on
                // entry.
                _logger.DebugMethodExit("ProgramPanelConfiguration", email, phoneType, communicationChannelType, phoneNumber, action);
            }
        }

        public StatusResult ProgramIntrusionDevice(string email, string password, string pinCode, int panelId, 
                                                   string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, 
                                                   Bumblebee.Common.Types.IntrusionDeviceType intrusionDeviceType, Bumblebee.Common.Types.ProgramIntrusionDeviceType programIntrusionDeviceType, 
                                                   Bumblebee.Common.Types.ProgramFullArmType fullArmType, Bumblebee.Common.Types.ProgramPartArmType partArmType, Bumblebee.Common.Types.ProgramPerimeterArmType perimeterArmType, 
                                                   int deviceId, string serialNumber)
        {
            // Programs one intrusion device: what to do, the device kind and its arm behaviour in
            // full, part and perimeter modes, together with its id and serial number.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ProgramIntrusionDevice", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, 
                                            action, intrusionDeviceType, programIntrusionDeviceType, fullArmType, partArmType, perimeterArmType, deviceId, serialNumber);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                var result = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode,
                                               out commandMessageId, out userId, out panelUserId);
                if (result != ResponseCode.Success)
                {
                    return new StatusResult 
                    { 
                        Response = result, 
                        Value = null 
                    };
                }

                // serialNumber is passed as text, unchecked, to the SYSANO factory.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).ProgramIntrusionDevice(panelId, dtmfCode, action, intrusionDeviceType, programIntrusionDeviceType,
                                                                                                             fullArmType, partArmType, perimeterArmType, deviceId, serialNumber, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ProgramIntrusionDevice", email, phoneType, communicationChannelType, phoneNumber, action, intrusionDeviceType,
                                        programIntrusionDeviceType, fullArmType, partArmType, perimeterArmType, deviceId, serialNumber);
            }
        }

        /// <summary>
        /// Programs a user device. The panel user id of the validated user is included in the
        /// command.
        /// </summary>
        public StatusResult ProgramUserDevices(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType programActionType, Bumblebee.Common.Types.UserDeviceType userDeviceType, int deviceId, string serialNumber, Bumblebee.Common.Types.TagReaderType tagReaderType)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ProgramUserDevices", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, programActionType, 
                                            userDeviceType, deviceId, serialNumber, tagReaderType);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                // PrepareCommand's panelUserId out value is used after this call, unlike most
                // command methods.
                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // panelUserId is never null here, because PrepareCommand replaces a missing panel
                // user id with 0.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).ProgramUserDevices(panelId, dtmfCode, programActionType, userDeviceType, panelUserId.Value, deviceId, serialNumber, tagReaderType, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ProgramUserDevices", email, phoneType, communicationChannelType, phoneNumber, programActionType, userDeviceType, deviceId, serialNumber, tagReaderType);
            }
        }

        /// <summary>
        /// Programs a home automation device, including its action type and pulse duration. It
        /// needs the SYSANO factory.
        /// </summary>
        public StatusResult HomeAutomationDevicesInformation(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, Bumblebee.Common.Types.HomeDeviceType homeDeviceType, int deviceId, string serialNumber, Bumblebee.Common.Types.HomeDeviceActionType homeDeviceActionType, int pulseDuration)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("HomeAutomationDevicesInformation", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, homeDeviceType, deviceId, serialNumber, homeDeviceActionType, pulseDuration);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    { 
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // pulseDuration passes as an integer with no unit conversion in this method.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).HomeAutomationDevicesInformation(panelId, dtmfCode, action, homeDeviceType, deviceId, serialNumber, homeDeviceActionType, pulseDuration, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("HomeAutomationDevicesInformation", email, phoneType, communicationChannelType, phoneNumber, action, homeDeviceType, deviceId, serialNumber, homeDeviceActionType, pulseDuration);
            }
        }

        /// <summary>
        /// Programs a panel user. The command carries the caller's PIN as a number, next to the
        /// separate passwordParameter.
        /// </summary>
        public StatusResult CentralUserInformation(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, int userIdParameter, Bumblebee.Common.Types.UserType userType, int tempAccessNumber, Bumblebee.Common.Types.ControllerType controllerType, int passwordParameter)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                // The entrance log lists the user fields but not passwordParameter or the PIN.
                _logger.DebugMethodEntrance("CentralUserInformation", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, userIdParameter, userType, tempAccessNumber, controllerType);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    { 
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // The caller's pinCode is parsed as an integer here, so a non-numeric or empty PIN
                // throws after the command has been prepared.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).CentralUserInformation(panelId, dtmfCode, action, userIdParameter, userType, tempAccessNumber, controllerType, int.Parse(pinCode), passwordParameter, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("CentralUserInformation", email, phoneType, communicationChannelType, phoneNumber, action, userIdParameter, userType, tempAccessNumber, controllerType);
            }
        }

        /// <summary>
        /// Programs an incoming-call entry at position number with phoneNumberParameter.
        /// phoneNumber is still the envelope's control panel address.
        /// </summary>
        public StatusResult CentralCallIncomingInformation(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, int number, int phoneNumberParameter)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("CentralCallIncomingInformation", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, number, phoneNumberParameter);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // phoneNumberParameter is an int here, so it is handed on as a number and not as
                // dialled text.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).CentralCallIncomingInformation(panelId, dtmfCode, action, number, phoneNumberParameter, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("CentralCallIncomingInformation", email, phoneType, communicationChannelType, phoneNumber, action, number, phoneNumberParameter);
            }
        }

        /// <summary>
        /// Outgoing-call counterpart of CentralCallIncomingInformation, with the same arguments.
        /// </summary>
        public StatusResult CentralCallOutcomingInformation(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, int number, int phoneNumberParameter)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("CentralCallOutcomingInformation", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, number, phoneNumberParameter);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // Same argument order as the incoming-call command.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).CentralCallOutcomingInformation(panelId, dtmfCode, action, number, phoneNumberParameter, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("CentralCallOutcomingInformation", email, phoneType, communicationChannelType, phoneNumber, action, number, phoneNumberParameter);
            }
        }

        /// <summary>
        /// Program Information Tags (6 / 67)
        /// </summary>        
        public StatusResult ProgramInformationTags(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, int tagId, string serialNumber)
        {
            // Programs an information tag by tag id and serial number for the validated user.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ProgramInformationTags", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, tagId, serialNumber);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    { 
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // panelUserId.Value cannot throw, because PrepareCommand sets it to 0 when the
                // panel user id is missing.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).ProgramInformationTags(panelId, dtmfCode, action, tagId, panelUserId.Value, serialNumber, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ProgramInformationTags", email, phoneType, communicationChannelType, phoneNumber, action, tagId, serialNumber);
            }
        }

        /// <summary>
        /// Program Key - Activation Tasks (6 / 76)
        /// </summary>
        public StatusResult ProgramKeys(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ActionType action, Bumblebee.Common.Types.UserKeysDeviceType keysDeviceType, int deviceId, int keyNumber, Bumblebee.Common.Types.ActivateDeviceType activateDeviceType, int deviceToActivateId)
        {
            // Programs a key action for a user device, naming the device to activate and how. It
            // needs the SYSANO factory.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ProgramKeys", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, keysDeviceType, deviceId, keyNumber, activateDeviceType, deviceToActivateId);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // deviceId and deviceToActivateId are separate arguments: the first names the key
                // device and the second the device the key activates.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).ProgramKeys(panelId, dtmfCode, action, keysDeviceType, deviceId, keyNumber, activateDeviceType, deviceToActivateId, commandMessageId.PanelMessageId);
                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ProgramKeys", email, phoneType, communicationChannelType, phoneNumber, action, keysDeviceType, deviceId, keyNumber, activateDeviceType, deviceToActivateId);
            }
        }

        /// <summary>
        /// Command 6 / 81
        /// </summary>        
        public StatusResult ProgramScenario(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, string transmissionScenario, Bumblebee.Common.Types.PhotoVideoTransmissionType photoVideoTransmissionType)
        {
            // Sends a transmission scenario as text, together with the photo and video
            // transmission type.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ProgramScenario", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, transmissionScenario, photoVideoTransmissionType);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult
                    {
                        Response = responseCode,
                        Value = null
                    };
                }

                // transmissionScenario is passed as given; the factory decides whether the text is
                // valid.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).ProgramScenario(panelId, dtmfCode, transmissionScenario, photoVideoTransmissionType, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ProgramScenario", email, phoneType, communicationChannelType, phoneNumber, transmissionScenario, photoVideoTransmissionType);
            }
        }        

        /// <summary>
        /// Programming Tamper Open - Enabled/Disabled (6 / 84)
        /// </summary>
        public StatusResult ProgramTamper(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.TamperConfigurationType tamperConfiguration)
        {
            // Enables or disables tamper-open reporting through the SYSANO factory.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ProgramTamper", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, tamperConfiguration);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).ProgramTamper(panelId, dtmfCode, tamperConfiguration, commandMessageId.PanelMessageId);
                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ProgramTamper", email, phoneType, communicationChannelType, phoneNumber, tamperConfiguration);
            }
        }       

        /// <summary>
        /// Sets jamming detection from a JammingConfigurationType value. It needs the SYSANO
        /// factory.
        /// </summary>
        public StatusResult ProgramJammingDetection(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.JammingConfigurationType jammingConfiguration)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ProgramJammingDetection", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, jammingConfiguration);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).ProgramJammingDetection(panelId, dtmfCode, jammingConfiguration, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ProgramJammingDetection", email, phoneType, communicationChannelType, phoneNumber, jammingConfiguration);
            }
        }

        /// <summary>
        /// Program SIM Number (6 / 93)
        /// </summary>
        public StatusResult ProgramSIMNumber(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, long simNumber)
        {
            // Programs the panel's SIM number, which is carried as a long rather than as text.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("ProgramSIMNumber", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, simNumber);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // simNumber stays a long all the way to the factory; leading zeros cannot be
                // represented in it.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).ProgramSIMNumber(panelId, dtmfCode, simNumber, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ProgramSIMNumber", email, phoneType, communicationChannelType, phoneNumber, simNumber);
            }
        }

        /// <summary>
        /// Command to halt RPC service. (6 / 99)
        /// </summary>
        public StatusResult HaltRPC(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber)
        {
            // Sends HaltRPC through the base factory type, so it does not depend on the SYSANO
            // cast.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("HaltRPC", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // HaltRPC is built from the panel id, the DTMF code and the message code only.
                _commandMessage.Command = _commandFactory.HaltRPC(panelId, dtmfCode, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("HaltRPC", email, phoneType, communicationChannelType, phoneNumber);
            }
        }

        /// <summary>
        /// This Command is used for network coverage radio test with ATLAS. (6/102)
        /// </summary>
        public StatusResult AtlasTestMessage(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int token)
        {
            // Sends a radio coverage test message carrying token; it needs the SYSANO factory.
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("AtlasTestMessage", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, token);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // token passes unchanged to the SYSANO factory.
                _commandMessage.Command = ((LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory)_commandFactory).AtlasTestMessage(panelId, dtmfCode, token, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("AtlasTestMessage", email, phoneType, communicationChannelType, phoneNumber, token);
            }
        }

        /// <summary>
        /// Asks for a photo or video alarm for the given file name through the base factory's
        /// PhotoVideoAlarm.
        /// </summary>
        public StatusResult SendVideo(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, string filename)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("SendVideo", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, filename);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // filename is passed as text with no path or format check in this method.
                _commandMessage.Command = _commandFactory.PhotoVideoAlarm(panelId, dtmfCode, filename, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("SendVideo", email, phoneType, communicationChannelType, phoneNumber, filename);
            }
        }

        /// <summary>
        /// Asks for a user photo or video by picture id through the base factory.
        /// </summary>
        public StatusResult VideoUserRequestByPictureId(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, string pictureId)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("VideoUserRequestByPictureId", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, pictureId);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                out userId, out panelUserId);
                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult
                    {
                        Response = responseCode,
                        Value = null
                    };
                }

                // pictureId is passed as text to PhotoVideoUserRequestByPictureId.
                _commandMessage.Command = _commandFactory.PhotoVideoUserRequestByPictureId(panelId, dtmfCode, pictureId, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("VideoUserRequestByPictureId", email, phoneType, communicationChannelType, phoneNumber, pictureId);
            }
        }

        /// <summary>
        /// Arms the panel in full, part or perimeter mode, or force-arms it, depending on partition
        /// and isForced, both passed as text.
        /// </summary>
        public StatusResult Arm(string email, string password, string pinCode, int panelId, string phoneType,
                                string partition, CommunicationChannelType communicationChannelType,
                                string phoneNumber, string isForced)
        {
            // These locals are declared before the try, though they are read only inside it.
            CommandMessageId commandMessageId = null;
            string dtmfCode;

            try
            {
                _logger.DebugMethodEntrance("Arm", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, isForced);

                int? userId;
                int? panelUserId;

                // Parsing partition and isForced happens only after this call, so non-numeric text
                // for either throws after a message code has already been reserved.
                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, 
                                                           out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    { 
                        Response = responseCode, 
                        Value = null 
                    };
                }
                                                                                
                // The partition string is cast to Partition without a range check. An undefined
                // number reaches the default branch of the switch.
                var parsedPartition = (Partition)int.Parse(partition);

                // When isForced parses to 1, ForceArm is sent for the given partition and the
                // switch below is skipped. Any other number goes through the switch, and
                // non-numeric text throws.
                if (int.Parse(isForced) == Forced)
                {
                    // GetHashCode on an enum returns its underlying integer, so this passes the
                    // partition number to the factory.
                    _commandMessage.Command = _commandFactory.ForceArm(panelId, DefaultIsAcsEnabled, dtmfCode, 
                                                                       parsedPartition.GetHashCode(), 
                                                                       commandMessageId.PanelMessageId);
                }
                else
                {
                    // With isForced other than 1, the partition value chooses between Arm, PartArm
                    // and PerimeterArm.
                    switch (parsedPartition)
                    {
                        case Partition.CompletePremises:
                            // A complete-premises arm sends 0 as the partition argument.
                            _commandMessage.Command = _commandFactory.Arm(panelId, 0, dtmfCode, 
                                                                          commandMessageId.PanelMessageId);
                            break;
                        // The four part-arm values share one branch. The enum's own number is
                        // sent, so each part arm keeps its own partition value.
                        case Partition.PartArm1:
                        case Partition.PartArm2:
                        case Partition.PartArm3:
                        case Partition.PartArm4:
                            // Part arm passes the partition number together with
                            // DevicePartition.PartialPerimeter.
                            _commandMessage.Command = _commandFactory.PartArm(panelId, parsedPartition.GetHashCode(), DevicePartition.PartialPerimeter, 
                                                                              0, dtmfCode, commandMessageId.PanelMessageId);
                            break;
                        // PerimeterArm takes no partition or ACS argument.
                        case Partition.PartPerimeter:
                            _commandMessage.Command = _commandFactory.PerimeterArm(panelId, dtmfCode, 
                                                                                   commandMessageId.PanelMessageId);
                            break;
                        // Unpartitioned, UnsetOrNotDefined and any unknown value throw, so no
                        // command is submitted.
                        case Partition.Unpartitioned:
                        case Partition.UnsetOrNotDefined:
                        default:
                            throw new Exception("No Partition");
                    }
                }

                // Reached only after ForceArm or one of the switch branches has set Command.
                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                // isForced is logged, but partition is not included in either log call of this
                // method.
                _logger.DebugMethodExit("Arm", email, phoneType, communicationChannelType, phoneNumber, isForced);
            }
        }

        /// <summary>
        /// This returns null when the procedure gives no value or gives DBNull. Callers treat null
        /// as PanelDtmfCodeNotFound.
        /// </summary>
        public string GetPanelDtmfCode(int panelId)
        {
            try
            {
                _logger.DebugMethodEntrance("GetPanelDtmfCode", panelId, Guid.Empty, Guid.Empty);

                // The procedure's scalar is turned into text with ToString; callers pad it to four
                // characters.
                object result = DatabaseConnector.ExecuteScalar("uspWS_GetPanelDtmfCode", panelId);

                // Both null and DBNull mean no code is stored, and both map to the same null
                // return.
                if (result == null || result == DBNull.Value)
                {
                    return null;
                }

                return result.ToString();
            }
            finally
            {
                // The exit is logged whether or not a code was found.
                _logger.DebugMethodExit("GetPanelDtmfCode", panelId);
            }
        }

        /// <summary>
        /// This ignores panelId and always reports ICP2.
        /// </summary>
        public ProtocolType GetPanelProtocolCode(int panelId)
        {
            return ProtocolType.ICP2;
        }

        /// <summary>
        /// Writes the object's ToString at Info level under the message "Stun log".
        /// </summary>
        private void LogStunData(CommServiceLogging stunLogging)
        {
            _logger.Info("Stun log", stunLogging.ToString());
        }

        /// <summary>
        /// Disarms the whole panel or one partition. partition arrives as text and may be null.
        /// </summary>
        public StatusResult Disarm(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, string partition)
        {
            try
            {
                _logger.DebugMethodEntrance("Disarm", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, partition);

                // Get Panel dtmfCode
                CommandMessageId commandMessageId = null;
                string dtmfCode;
                int? userId;
                int? panelUserId;

                // Validation and message-code reservation come first; partition is parsed only
                // after they succeed.
                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId, 
                                                           out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }
                
                // A null partition becomes -1, which falls outside the part-disarm range and so
                // sends a full Disarm. A non-numeric string makes int.Parse throw.
                var parsedPartition = (Partition)(partition != null ? int.Parse(partition) : -1);
                // This range test depends on the numeric order of the Partition members. Every
                // value from PartArm1 to FullArmAuxAccess, inclusive, is sent as a part disarm.
                if (parsedPartition >= Partition.PartArm1 && parsedPartition <= Partition.FullArmAuxAccess)
                {
                    // PartDisarm receives the partition number, then the ACS value 0, then null,
                    // then the DTMF and message codes.
                    _commandMessage.Command = _commandFactory.PartDisarm(panelId, parsedPartition.GetHashCode(), DefaultIsAcsEnabled
                                                                         , null, dtmfCode, commandMessageId.PanelMessageId);
                }
                else
                {
                    // A full disarm passes null for the argument after the ACS value.
                    _commandMessage.Command = _commandFactory.Disarm(panelId, DefaultIsAcsEnabled, null, dtmfCode, commandMessageId.PanelMessageId);
                }

                // Both branches set Command, so this submit always sends one of the two disarm
                // commands.
                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("Disarm", email, phoneType, communicationChannelType, phoneNumber, partition);
            }
        }

        /// <summary>
        /// Requests a photo or video from a camera whose id is passed as text.
        /// </summary>
        public StatusResult TakeVideo(string email, string password, string pinCode, int panelId, string phoneType,
                                      string cameraId, CommunicationChannelType communicationChannelType,
                                      string phoneNumber)
        {
            try
            {
                _logger.DebugMethodEntrance("TakeVideo", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, cameraId);

                // Get Panel dtmfCode
                CommandMessageId commandMessageId = null;
                string dtmfCode;
                int? userId;
                int? panelUserId;
                // The message code is reserved by this call before cameraId is parsed below.
                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult
                    {
                        Response = responseCode,
                        Value = null
                    };
                }

                // cameraId must be a decimal integer, and int.Parse throws before any send when it
                // is not.
                _commandMessage.Command = _commandFactory.PhotoVideoUserRequest(
                    panelId, dtmfCode, int.Parse(cameraId), DefaultIsAcsEnabled, commandMessageId.PanelMessageId);

                // The detailed result, including the GUID MessageCode, is returned through
                // StatusResult.
                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("TakeVideo", email, phoneType, communicationChannelType, phoneNumber, cameraId);
            }
        }

        /// <summary>
        /// Validates the user by email, password and PIN, then stores the token for the validated
        /// user through the userId overload.
        /// </summary>
        public BooleanResult SetPushToken(string email, string password, string pinCode, string pushToken, string phoneType)
        {
            try
            {
                _logger.DebugMethodEntrance("SetPushToken", null, Guid.Empty, Guid.Empty, email, phoneType, pushToken);

                // No PanelId is set, so validation runs without a specific panel before the token
                // is stored for the user.
                var validateServersResult = ValidateCredentialsUserResult(new Credential
                {
                    Email = email,
                    Password = password,
                    PinCode = pinCode
                }, false);
                // A failed check returns the validator's code with Value false and stores nothing.
                if (validateServersResult.Response != ResponseCode.Success)
                {
                    return new BooleanResult
                    {
                        Response = validateServersResult.Response,
                        Value = false
                    };
                }

                // The user id comes from the validation result and not from the caller, so this
                // overload stores the token only for the account whose credentials matched.
                return SetPushToken(validateServersResult.UserData.UserId, pushToken, phoneType);
            }
            finally
            {
                _logger.DebugMethodExit("SetPushToken", email, phoneType, pushToken);
            }
        }

        /// <summary>
        /// Stores pushToken and phoneType for a user id through uspWS_SetUserPushToken. This
        /// overload does no credentials check of its own.
        /// </summary>
        public BooleanResult SetPushToken(int userId, string pushToken, string phoneType)
        {
            try
            {
                _logger.DebugMethodEntrance("SetPushToken", null, Guid.Empty, Guid.Empty, phoneType, pushToken, userId);

                // The procedure receives userId, pushToken and phoneType in that order; its scalar
                // decides success below.
                object result = DatabaseConnector.ExecuteScalar("uspWS_SetUserPushToken", userId, pushToken, phoneType);

                // Only a scalar equal to exactly 1 counts as success. Null, DBNull or any other
                // number returns GeneralException. A non-numeric value throws.
                if(result == null || result == DBNull.Value || int.Parse(result.ToString()) != 1)
                {
                    return new BooleanResult
                    {
                        Response = ResponseCode.GeneralException,
                        Value = false
                    };                    
                }
                // Success means the procedure returned exactly 1.
                return new BooleanResult
                {
                    Response = ResponseCode.Success,
                    Value = true
                };
            }
            finally
            {
                _logger.DebugMethodExit("SetPushToken", phoneType, pushToken, userId);
            }
        }

        /// <summary>
        /// Reads a user's stored push token and phone type. It returns true when a row with a phone
        /// type is found.
        /// </summary>
        public bool GetPushToken(int userId, out string pushToken, out int phoneType)
        {
            try
            {
                _logger.DebugMethodEntrance("GetPushToken", null, Guid.Empty, Guid.Empty, userId);

                // These defaults are set before the database call, so every return gives the
                // caller defined out values.
                pushToken = "";
                phoneType = 0;

                // Only the first row of uspWS_GetUserPushToken is read; the reader is disposed
                // when the block ends.
                using (var reader = DatabaseConnector.ExecuteReader("uspWS_GetUserPushToken", userId))
                {
                    // Returns false when there is no row or PhoneType_Id is DBNull. In that case
                    // pushToken stays "" and phoneType stays 0.
                    if (!reader.Read() || reader["PhoneType_Id"].Equals(DBNull.Value))
                    {
                        return false;
                    }

                    // An unparsable phone type leaves phoneType at 0, and the method still returns
                    // true.
                    int.TryParse(reader["PhoneType_Id"].ToString(), out phoneType);

                    if (reader["PushToken"] == null || reader["PhoneType_Id"].Equals(DBNull.Value))
                    {
                        pushToken = "";
                    }
                    else
                    {
                        // ToString turns a DBNull token into the empty string, so pushToken is
                        // never null on this path.
                        pushToken = reader["PushToken"].ToString();
                    }
                }
                
                // Reached after a row with a phone type was read, whether or not the phone type
                // parsed.
                return true;
            }
            finally
            {
                _logger.DebugMethodExit("GetPushToken", userId);
            }
        }
        
        /// <summary>
        /// Asks the panel for its status. Only the send outcome and the GUID come back, together
        /// with an empty SystemStatus.
        /// </summary>
        public StatusResult GetSystemStatus(string email, string password, string pinCode, int panelId, string phoneType,
                                            CommunicationChannelType communicationChannelType, string phoneNumber)
        {
            try
            {
                _logger.DebugMethodEntrance("GetSystemStatus", null, Guid.Empty, Guid.Empty, email, panelId, phoneType,
                                            communicationChannelType, phoneNumber);

                // Get Panel dtmfCode
                string dtmfCode;
                CommandMessageId commandMessageId;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    {
                        Response = responseCode, 
                        Value = null 
                    };
                }

                // GetPanelStatus is built on the base factory type, so any protocol PrepareCommand
                // accepts can send it.
                _commandMessage.Command = _commandFactory.GetPanelStatus(panelId, dtmfCode, commandMessageId.PanelMessageId);

                // The detailed result is returned as it is, including the reserved message code.
                var sendCommandToJobTestResult = SubmitCommandAndGetResult(panelId, commandMessageId);
                StatusResult result = sendCommandToJobTestResult;
                return result;
            }
            finally
            {
                _logger.DebugMethodExit("GetSystemStatus", email, panelId, phoneType, communicationChannelType, phoneNumber);
            }
        }

        /// <summary>
        /// The sending handler is resolved on every call. The command is taken from the shared
        /// _commandMessage field, so Command must be set just before this call.
        /// </summary>
        private StatusResultWithCommandDetails SubmitCommandAndGetResult(int panelId, CommandMessageId commandMessageId)
        {
            // The handler is resolved at every send, so each call uses whatever the container has
            // registered at that moment.
            var commandSendingService = IocManager.Instance.Resolve<IPanelCommandSendingHandler>();

            // The handler receives the panel id, the whole envelope with its Command, and the
            // reserved ids. The hex code is already inside the command, while the GUID is in
            // commandMessageId.
            var sendCommandToPanelResult = commandSendingService.SendCommandToPanel(
                                                                         panelId, _commandMessage, commandMessageId);

            // Only the handler's response code is carried into the result; the rest of the send
            // result is not copied.
            var sendCommandToJobTestResult = ConstructPanelCommandResult(sendCommandToPanelResult);
            // The returned MessageCode is the GUID reserved for this command. It is not the hex
            // panel code.
            sendCommandToJobTestResult.MessageCode = commandMessageId.GuidMessageId.ToString();

            // The caller gets the send handler's response code, an empty SystemStatus and the GUID
            // as text.
            return sendCommandToJobTestResult;
        }

        /// <summary>
        /// Only the response code is copied from the send result. Value is always a new, empty
        /// SystemStatus.
        /// </summary>
        private StatusResultWithCommandDetails ConstructPanelCommandResult(
            SendCommandToPanelResultDto commandToPanelResult)
        {
            // Value is a new SystemStatus with its default content, so callers cannot read a panel
            // status from this result.
            var panelCommandResult = new StatusResultWithCommandDetails
            {
                Response = commandToPanelResult.ResponseCode,
                Value = new SystemStatus()
            };

            return panelCommandResult;
        }

        /// <summary>
        /// Records the result text of a command for a panel through uspWS_setCommandResult. The
        /// method returns true only on a scalar of 1.
        /// </summary>
        public bool SetCommandResult(int panelId, string commandCode, string commandMessage)
        {
            try
            {
                _logger.DebugMethodEntrance("SetCommandResult", panelId, Guid.Empty, Guid.Empty, commandCode, commandMessage);

                // The command code is parsed and formatted again, so leading zeros are dropped.
                // For example, "007" is stored as "7". Non-numeric input throws.
                object result = DatabaseConnector.ExecuteScalar("uspWS_setCommandResult", panelId, int.Parse(commandCode).ToString(), commandMessage);

                // A scalar other than exactly 1 is logged as an error and returns false.
                if (result == null || result == DBNull.Value || int.Parse(result.ToString()) != 1)
                {
                    _logger.ErrorWithoutException("SetCommandResult", string.Format("resultNumOfRows = {0}", result), panelId, commandCode, commandMessage);
                    return false;
                }

                // True means the procedure reported exactly 1.
                return true;
            }
            finally
            {
                _logger.DebugMethodExit("SetCommandResult", panelId, commandCode, commandMessage);
            }
        }

        /// <summary>
        /// Returns the current UTC time from DateTimeService with Success. It needs no credentials
        /// and no database call.
        /// </summary>
        public DateTimeResult GetServerTime()
        {
            var dateTimeResult = new DateTimeResult
            {
                Value = DateTimeService.Get(DateTimeProviderTypeEnum.Utc).Value,
                Response = ResponseCode.Success
            };

            return dateTimeResult;
        }

        /// <summary>
        /// Each camera type makes its own GetDevices call, and each call validates the credentials
        /// again. The first failing type ends the loop and its result is returned, so cameras
        /// already gathered are discarded.
        /// </summary>
        public DevicesResult GetCameras(string email, string password, string pinCode, int panelId, string phoneType)
        {
            // Holds the cameras of every type that succeeded, in the order of CameraTypes.
            var cameras = new List<Device>();

            // With the six entries of CameraTypes, a fully successful call makes six credentials
            // checks and six uspWS_GetPanelDevices queries.
            foreach (var cameraType in CameraTypes)
            {
                // GetHashCode gives the DeviceType's underlying integer, which is passed on as the
                // device type filter.
                var cameraTypes = GetDevices(email, password, pinCode, panelId, phoneType, cameraType.GetHashCode());
                if (cameraTypes.Response != ResponseCode.Success)
                {
                    return cameraTypes;
                }
                // The results of each type are appended in the order of CameraTypes.
                cameras.AddRange(cameraTypes.Value);
            }

            // Success with the merged list. The list is empty when the panel has no devices of any
            // camera type.
            return new DevicesResult
            {
                Response = ResponseCode.Success,
                Value = cameras
            };
        }

        /// <summary>
        /// Validates the user against the panel, then lists that panel's devices of one numeric
        /// type.
        /// </summary>
        public DevicesResult GetDevices(string email, string password, string pinCode, int panelId, string phoneType, int deviceType)
        {
            try
            {
                _logger.DebugMethodEntrance("GetDevices", panelId, Guid.Empty, Guid.Empty, email, phoneType, deviceType);

                // Validation uses the panel id, so a user without access to this panel gets the
                // validator's failure code.
                var validateServersResult = ValidateCredentialsUserResult(new Credential
                {
                    Email = email,
                    Password = password,
                    PinCode = pinCode,
                    PanelId = panelId
                }, false);
                
                // A failed check returns the validator's code with a null list. GetCameras passes
                // that result straight to its own caller.
                if (validateServersResult.Response != ResponseCode.Success)
                {
                    return new DevicesResult 
                    { 
                        Response = validateServersResult.Response,
                        Value = null 
                    };
                }

                var devices = new List<Device>();
                // Names are read in the language set by DefaultLanguageCode, which defaults to 1.
                using (var reader = DatabaseConnector.ExecuteReader(
                    "uspWS_GetPanelDevices", panelId, deviceType,
                    _languageCode))
                {
                    // Each row adds one device. An empty result set gives an empty list with
                    // Success, not an error.
                    while (reader.Read())
                    {
                        int deviceId;
                        // When the DeviceId column does not parse, the device is still added with
                        // Id 0.
                        int.TryParse(reader["DeviceId"].ToString(), out deviceId);

                        // Text becomes the device name, and Type repeats the requested filter
                        // rather than a value read from the row.
                        var device = new Device { 
                            Id = deviceId, 
                            Name = reader["Text"].ToString(), 
                            Type = deviceType 
                        };

                        devices.Add(device);
                    }
                }

                // The list keeps the row order returned by the procedure.
                return new DevicesResult 
                { 
                    Value = devices, 
                    Response = ResponseCode.Success 
                };
            }
            finally
            {
                _logger.DebugMethodExit("GetDevices", panelId, email, phoneType, deviceType);
            }
        }

        /// <summary>
        /// Back-office command that asks the panel to connect to address and port within timeout,
        /// using the factory's CmsConnect.
        /// </summary>
        public StatusResult PanelSessionStart(int panelId, string address, int port, int timeout, CommunicationChannelType communicationChannelType, string phoneNumber)
        {
            try
            {
                _logger.DebugMethodEntrance("PanelSessionStart", panelId, address, port, timeout, communicationChannelType, phoneNumber);

                // Get Panel dtmfCode
                CommandMessageId commandMessageId = null;
                string dtmfCode;
                ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

                if (responseCode != ResponseCode.Success)
                {
                    // The failure result sets only Response.
                    return new StatusResult { Response = responseCode };
                }

                // address, port and timeout reach CmsConnect unchanged.
                _commandMessage.Command = _commandFactory.CmsConnect(panelId, dtmfCode, address, port, timeout, commandMessageId.PanelMessageId);

                // The detailed result is reduced to a plain StatusResult, so the message code is
                // not returned to the caller.
                return StatusResult.FromStatusResultWithCommandDetails(SubmitCommandAndGetResult(panelId, commandMessageId));
            }
            finally
            {
                _logger.DebugMethodExit("PanelSessionStart", panelId, address, port, timeout, communicationChannelType, phoneNumber);
            }
        }

        /// <summary>
        /// Back-office command that sends FTP address, port, username and password to the panel.
        /// </summary>
        public StatusResult PanelFtpConfigure(int panelId, string address, int port, string username, string password, CommunicationChannelType communicationChannelType, string phoneNumber)
        {
            try
            {
                // The entrance log lists address, port and username but not the FTP password.
                _logger.DebugMethodEntrance("PanelFtpConfigure", panelId, address, port, username);

                // Get Panel dtmfCode
                CommandMessageId commandMessageId = null;
                string dtmfCode;
                ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult { Response = responseCode };
                }

                // The password is passed as text to FtpConfigure and becomes part of the panel
                // command.
                _commandMessage.Command = _commandFactory.FtpConfigure(panelId, dtmfCode, address, port, username, password, commandMessageId.PanelMessageId);

                return StatusResult.FromStatusResultWithCommandDetails(SubmitCommandAndGetResult(panelId, commandMessageId));
            }
            finally
            {
                _logger.DebugMethodExit("PanelFtpConfigure", panelId, address, port, username, communicationChannelType, phoneNumber);
            }
        }

        /// <summary>
        /// Back-office command that asks the panel to fetch filePath for deviceType over FTP,
        /// tagged with batchIdentifier.
        /// </summary>
        public StatusResult PanelFtpDownload(int panelId, string deviceType, string filePath, int batchIdentifier, CommunicationChannelType communicationChannelType, string phoneNumber)
        {
            try
            {
                _logger.DebugMethodEntrance("PanelFtpDownload", panelId, deviceType, filePath);

                // Get Panel dtmfCode
                CommandMessageId commandMessageId = null;
                string dtmfCode;
                ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult { Response = responseCode };
                }

                // deviceType is text here, unlike GetDevices, which takes an int.
                _commandMessage.Command = _commandFactory.FtpDownload(panelId, dtmfCode, deviceType, filePath, batchIdentifier, commandMessageId.PanelMessageId);

                return StatusResult.FromStatusResultWithCommandDetails(SubmitCommandAndGetResult(panelId, commandMessageId));
            }
            finally
            {
                _logger.DebugMethodExit("PanelFtpDownload", panelId, deviceType, filePath, communicationChannelType, phoneNumber);
            }
        }
        
        /// <summary>
        /// Sends a remote PSTN disconnect after user validation; action and time are plain integers
        /// passed unchanged to the factory.
        /// </summary>
        public StatusResult RemotePstnDisconnect(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int action, int time)
        {
            try
            {
                CommandMessageId commandMessageId = null;
                _logger.DebugMethodEntrance("RemotePstnDisconnect", null, Guid.Empty, Guid.Empty, email, phoneType, communicationChannelType, phoneNumber, action, time);

                string dtmfCode;
                int? userId;
                int? panelUserId;

                ResponseCode responseCode = PrepareCommand(email, password, pinCode, panelId, phoneType, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId,
                                                out userId, out panelUserId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult 
                    { 
                        Response = responseCode,
                        Value = null 
                    };
                }

                // RemotePstnDisconnect is built on the base factory type.
                _commandMessage.Command = _commandFactory.RemotePstnDisconnect(panelId, dtmfCode, action, time, commandMessageId.PanelMessageId);

                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("RemotePstnDisconnect", email, phoneType, communicationChannelType, phoneNumber, action,time);
            }            
        }

        /// <summary>
        /// Back-office command that sets the out-of-home alert time to minutes, sent over the given
        /// channel and phone number.
        /// </summary>
        public StatusResult ConfigureOutOfHomeAlert(int panelId, int minutes, CommunicationChannelType communicationChannelType, string phoneNumber)
        {
            try
            {
                _logger.DebugMethodEntrance("ConfigureOutOfHomeAlert", panelId, minutes, communicationChannelType, phoneNumber);

                // Get Panel dtmfCode
                CommandMessageId commandMessageId = null;
                string dtmfCode;
                ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

                if (responseCode != ResponseCode.Success)
                {
                    return new StatusResult { Response = responseCode };
                }

                // minutes is passed unchanged to ConfigureOutOfHomeAlertSettings.
                _commandMessage.Command = _commandFactory.ConfigureOutOfHomeAlertSettings(panelId, dtmfCode, minutes, commandMessageId.PanelMessageId);
                _commandMessage.Command.ToPanelMessage();

                // The send goes through SubmitCommandAndGetResult with the Command just set.
                return SubmitCommandAndGetResult(panelId, commandMessageId);
            }
            finally
            {
                _logger.DebugMethodExit("ConfigureOutOfHomeAlert", panelId, minutes, communicationChannelType, phoneNumber);
            }
        }

        /// <summary>
        /// Credentials are checked without the panel connection check. Failures are logged at Info
        /// level and passed to the caller as the validator's response code.
        /// </summary>
        private ServersResult ValidateCredentialsServerResult(Credential credential, bool checkPanelConnection)
        {
            // GetInstance supplies the input object, and CheckPanelConnection is set on it before
            // every validation.
            var validationInput = CredentialsValidationInput.GetInstance();
            validationInput.CheckPanelConnection = checkPanelConnection;
            // Only email, password and panel id go to the validator; the credential's PinCode is
            // not passed in this call.
            var credentialsValidationResult = CredentialsValidator.ValidateCredentials(credential.Email, credential.Password, credential.PanelId, validationInput);

            if (credentialsValidationResult.Response != ResponseCode.Success)
            {
                // The credential object is interpolated into the log message, so what gets logged
                // depends on its ToString.
                _logger.Info("ValidateCredentialsServerResult", $"User is:{credentialsValidationResult.Response}: {credential}", 
                             null, null, $"UserData (from cache):{credentialsValidationResult.UserName}", credential);
            }

            // ServersResult.Build receives the whole validation result and its response code;
            // ValidateCredentials returns this object to its caller.
            return ServersResult.Build(credentialsValidationResult, credentialsValidationResult.Response);
        }

        /// <summary>
        /// This is the same check as ValidateCredentialsServerResult, but it maps the result into
        /// user and panel data for command preparation.
        /// </summary>
        private UserPanelResult ValidateCredentialsUserResult(Credential credential, bool checkPanelConnection)
        {
            // Same input setup as ValidateCredentialsServerResult, so both methods validate with
            // the same settings.
            var validationInput = CredentialsValidationInput.GetInstance();
            validationInput.CheckPanelConnection = checkPanelConnection;
            var credentialsValidationResult = CredentialsValidator.ValidateCredentials(credential.Email, credential.Password, credential.PanelId, validationInput);

            if (credentialsValidationResult.Response != ResponseCode.Success)
            {
                _logger.Info("ValidateCredentialsUserResult", $"User is:{credentialsValidationResult.Response}: {credential}", 
                             null, null, $"UserData (from cache):{credentialsValidationResult.UserName}", credential);
            }

            // The adapter copies the validator's fields into the UserPanelResult that
            // PrepareCommand, SetPushToken and GetDevices read.
            return CredentialsValidationResultToUserPanelResultAdapter(credentialsValidationResult);
        }

        /// <summary>
        /// Maps a CredentialsValidationResult into UserData and PanelInfo. The response code is
        /// copied as it is, so Success here means the validator reported Success.
        /// </summary>
        private UserPanelResult CredentialsValidationResultToUserPanelResultAdapter(CredentialsValidationResult credentialsValidationResult)
        {
            var userPanelResult = new UserPanelResult();
            userPanelResult.Response = credentialsValidationResult.Response;
            // The Panel member of the validation result is read even when validation failed. These
            // values are used only after the caller checks Response.
            userPanelResult.UserData = new UserData
            {
                UserId = credentialsValidationResult.UserId,
                PanelUserId = credentialsValidationResult.Panel.PanelUserId,
                UserRoleId = credentialsValidationResult.Role,
                CanViewComfortVideo = credentialsValidationResult.CanViewComfortVideo,
                PanelId = credentialsValidationResult.Panel.Id,
                PinCode = credentialsValidationResult.PinCode
            };

            // PrepareCommand reads CmsDtmfCode and PanelProtocolType from this object to choose
            // the DTMF code and the factory.
            userPanelResult.PanelData = new PanelInfo
            {
                CmsDtmfCode = credentialsValidationResult.Panel.DtmfCode,
                PanelProtocolType = credentialsValidationResult.Panel.PanelProtocolType,
                Name = credentialsValidationResult.Panel.Name
            };
            return userPanelResult;
        }

        /// <summary>
        /// Back-office command that asks the panel to send messageText. phoneNumber is used twice:
        /// as the envelope's control panel address and as the factory's recipient argument.
        /// </summary>
        public StatusResult SendMessageFromPanel(int panelId, int textMode, string phoneNumber, string messageText, CommunicationChannelType communicationChannelType)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);
            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            // textMode passes as an integer to RequestMessageFromPanel.
            _commandMessage.Command = _commandFactory.RequestMessageFromPanel(panelId, dtmfCode, textMode, phoneNumber, messageText, commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }
        
        /// <summary>
        /// Starts a GSM reception test on the panel. testSequenceId is unsigned and numberOfSamples
        /// is passed unchanged.
        /// </summary>
        public StatusResult GsmReceptionTestStart(int panelId, uint testSequenceId, int numberOfSamples, string phoneNumber, CommunicationChannelType communicationChannelType)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);
            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            // GsmReceptionTestStart is built on the base factory type.
            _commandMessage.Command = _commandFactory.GsmReceptionTestStart(panelId, dtmfCode, testSequenceId, numberOfSamples, commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        /// <summary>
        /// Starts installation test mode with voice announcements on or off and three minute-based
        /// intervals. It takes the back-office path.
        /// </summary>
        public StatusResult InstallationTestModeStart(int panelId, bool technicalVoiceAnnouncementsEnabled, int testModeTimeLimitMinutes, int technicalInformationEventsIntervalMinutes, int activityFilesIntervalMinutes, string phoneNumber, CommunicationChannelType communicationChannelType)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);
            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }
            
            // All four timing and flag values reach the factory unchanged, in the order of the
            // method signature.
            _commandMessage.Command = _commandFactory.InstallationTestModeStart(panelId, dtmfCode, technicalVoiceAnnouncementsEnabled, testModeTimeLimitMinutes, technicalInformationEventsIntervalMinutes, activityFilesIntervalMinutes, commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        /// <summary>
        /// Changes the state of a lock device, giving it a freshly drawn random PIN each time.
        /// </summary>
        public StatusResult ControlLockDeviceStatusCommand(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType, int deviceId, int commandState)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);
            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }
            // The lock PIN is a fresh random integer drawn between 1 and Int32.MaxValue. It is
            // cast to uint, so the value stays positive.
            var pin = (uint)_securityTokenHandler.GenerateRandomInteger(1, Int32.MaxValue);
            // The random pin goes into the command together with commandState; the caller never
            // sees the pin.
            _commandMessage.Command = _commandFactory.ControlLockDeviceStatusCommand(panelId, dtmfCode, deviceId, commandState, pin, commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        /// <summary>
        /// Sends a free text command. This is one of the methods declared to return
        /// StatusResultWithCommandDetails, so callers get the MessageCode directly.
        /// </summary>
        public StatusResultWithCommandDetails SendCommandText(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType, string commandCode, string commandText)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);
            if (responseCode != ResponseCode.Success)
            {
                // The failure object sets only Response, so MessageCode stays unset.
                return new StatusResultWithCommandDetails { Response = responseCode };
            }

            // commandCode and commandText are passed as text to SendCommandText.
            _commandMessage.Command = _commandFactory.SendCommandText(panelId, dtmfCode, commandCode, commandText, commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        /// <summary>
        /// Overload without channel arguments. It has no entry or exit logging, unlike the overload
        /// that takes a channel.
        /// </summary>
        public StatusResult PanelFtpConfigure(int panelId, string ftpAddress, int ftpPort, string ftpUserName, string ftpPassword)
        {
            string phoneNumber;
            // The channel comes from GetPanelPreferedSendingMethod, so this overload always sends
            // over TcpService with a null phone number.
            var communicationChannelType = GetPanelPreferedSendingMethod(panelId, out phoneNumber);

            CommandMessageId commandMessageId = null;
            string dtmfCode;
            // phoneNumber is null here, so the envelope's ControlPanelAddress is null.
            ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            // Same FtpConfigure call as the overload that takes a channel.
            _commandMessage.Command = _commandFactory.FtpConfigure(panelId, dtmfCode, ftpAddress, ftpPort, ftpUserName, ftpPassword, commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        /// <summary>
        /// Overload without channel arguments; it sends over TcpService with a null phone number.
        /// </summary>
        public StatusResult PanelFtpDownload(int panelId, string deviceType, string filePath, int batchIdentifier)
        {
            string phoneNumber;
            var communicationChannelType = GetPanelPreferedSendingMethod(panelId, out phoneNumber);

            CommandMessageId commandMessageId = null;
            string dtmfCode;
            ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            _commandMessage.Command = _commandFactory.FtpDownload(panelId, dtmfCode, deviceType, filePath, batchIdentifier, commandMessageId.PanelMessageId);

            // The detailed result is returned as it is, unlike the overload with a channel, which
            // reduces it with FromStatusResultWithCommandDetails.
            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        /// <summary>
        /// Overload without channel arguments; it sends CmsConnect over TcpService with a null
        /// phone number.
        /// </summary>
        public StatusResult PanelSessionStart(int panelId, string address, int port, int timeout)
        {
            string phoneNumber;
            var communicationChannelType = GetPanelPreferedSendingMethod(panelId, out phoneNumber);

            CommandMessageId commandMessageId = null;
            string dtmfCode;
            ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            _commandMessage.Command = _commandFactory.CmsConnect(panelId, dtmfCode, address, port, timeout, commandMessageId.PanelMessageId);

            // This overload returns the detailed result, including the GUID MessageCode, through
            // StatusResult.
            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        /// <summary>
        /// Ends installation test mode; only the panel id, the DTMF code and the message code go
        /// into the command.
        /// </summary>
        public StatusResult InstallationTestModeEnd(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            ResponseCode responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);
            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            _commandMessage.Command = _commandFactory.InstallationTestModeEnd(panelId, dtmfCode, commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        /// <summary>
        /// Starts an activity sensor test for one device with a sequence id and a timeout, over the
        /// back-office path.
        /// </summary>
        public StatusResult ActivitySensorTestStart(int panelId, uint testSequenceId, int deviceId, int testTimeOut, string phoneNumber, CommunicationChannelType communicationChannelType)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            var responseCode = PrepareBackofficeCommand(panelId, communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);
            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

           // testSequenceId, deviceId and testTimeOut pass to the factory unchanged.
           _commandMessage.Command = _commandFactory.ActivitySensorTestStart(panelId, dtmfCode, testSequenceId, deviceId, testTimeOut, commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        /// <summary>
        /// Sets the panel's time zone from timeZone. The panel is named by panelAccount, which is
        /// text that must hold the panel id.
        /// </summary>
        public StatusResult PanelTimeZoneSet(PanelTimeZoneData timeZone, string panelAccount, int panelTimeZoneChangeInterval, string phoneNumber, CommunicationChannelType communicationChannelType)
        {
            CommandMessageId commandMessageId;
            string dtmfCode;
            // panelAccount must be a decimal integer. It is parsed again for each use, and
            // non-numeric text throws before anything is sent.
            var responseCode = PrepareBackofficeCommand(Int32.Parse(panelAccount), communicationChannelType,
                phoneNumber, out dtmfCode, out commandMessageId);

            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            // The origin is fixed to TimeZoneCommandOriginType.Center, and the five timeZone
            // fields are passed in the order Id, offset, daylight-saving offset, switch date and
            // operation type.
            _commandMessage.Command = _commandFactory.TimeZoneSet(Int32.Parse(panelAccount), dtmfCode, timeZone.Id, timeZone.TimeZoneOffSet,
                timeZone.DayLightSavingOffSet, timeZone.SwitchDate, timeZone.OperationType, TimeZoneCommandOriginType.Center,
                panelTimeZoneChangeInterval, commandMessageId.PanelMessageId);

            // The same parsed account number serves as the panel id for preparing, building and
            // sending.
            return SubmitCommandAndGetResult(Int32.Parse(panelAccount), commandMessageId);
        }

        /// <summary>
        /// Asks the panel to synchronise data. The panel is named by panelAccount as text, parsed
        /// to the panel id.
        /// </summary>
        public StatusResult DataSynchronisationCommand(string panelAccount, string phoneNumber, CommunicationChannelType communicationChannelType)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            var responseCode =
                PrepareBackofficeCommand(Int32.Parse(panelAccount), communicationChannelType, phoneNumber, out dtmfCode,
                    out commandMessageId);

            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            // The command carries only the panel id, the DTMF code and the message code.
            _commandMessage.Command = _commandFactory.DataSynchronisationCommand(Int32.Parse(panelAccount), dtmfCode,
                commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(Int32.Parse(panelAccount), commandMessageId);
        }

        /// <summary>
        /// Asks the panel to send its events log file; panelAccount is parsed the same way as in
        /// DataSynchronisationCommand.
        /// </summary>
        public StatusResult SendEventsLogFileCommand(string panelAccount, string phoneNumber, CommunicationChannelType communicationChannelType)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            var responseCode =
                PrepareBackofficeCommand(Int32.Parse(panelAccount), communicationChannelType, phoneNumber, out dtmfCode,
                    out commandMessageId);

            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult {Response = responseCode};
            }

            // SendEventsLogFileCommand is a separate factory call from SendEventsLog, which takes
            // a numeric panel id.
            _commandMessage.Command = _commandFactory.SendEventsLogFileCommand(Int32.Parse(panelAccount), dtmfCode,
                commandMessageId.PanelMessageId);

            return SubmitCommandAndGetResult(Int32.Parse(panelAccount), commandMessageId);
        }

        /// <summary>
        /// Resets one device chosen by deviceType and deviceNumber; the panel is named by
        /// panelAccount as text.
        /// </summary>
        public StatusResult ResetDevice(string panelAccount, string phoneNumber, CommunicationChannelType communicationChannelType, int deviceType, int deviceNumber)
        {
            CommandMessageId commandMessageId = null;
            string dtmfCode;
            var responseCode = PrepareBackofficeCommand(Int32.Parse(panelAccount), communicationChannelType, phoneNumber, out dtmfCode, out commandMessageId);

            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            // deviceType and deviceNumber are integers passed unchanged to ResetDeviceCommand.
            _commandMessage.Command = _commandFactory.ResetDeviceCommand(Int32.Parse(panelAccount), dtmfCode, deviceType, deviceNumber, commandMessageId.PanelMessageId);
            return SubmitCommandAndGetResult(Int32.Parse(panelAccount), commandMessageId);
        }
        
        /// <summary>
        /// Sets the out-of-home alert time for a panel named by account text, over the channel
        /// GetPanelPreferedSendingMethod selects.
        /// </summary>
        public StatusResult SendOutOfHomeConfiguration(string panelAccount, int minutes)
        {
            // The account is parsed once here. The channel and phone number come from
            // GetPanelPreferedSendingMethod and are not supplied by the caller.
            var panelId = Int32.Parse(panelAccount);
            CommandMessageId commandMessageId = null;
            string dtmfCode;

            string phoneNumber;
            // This gives TcpService with a null phone number, so the envelope has no control panel
            // address.
            var communicationCHannelType = GetPanelPreferedSendingMethod(panelId, out phoneNumber);
            var responseCode = PrepareBackofficeCommand(panelId, communicationCHannelType, phoneNumber,
                                                        out dtmfCode, out commandMessageId);
            if (responseCode != ResponseCode.Success)
            {
                return new StatusResult { Response = responseCode };
            }

            // Same factory call as ConfigureOutOfHomeAlert, with the panel id parsed from the
            // account text.
            _commandMessage.Command = _commandFactory.ConfigureOutOfHomeAlertSettings(panelId, dtmfCode, minutes, commandMessageId.PanelMessageId);
            return SubmitCommandAndGetResult(panelId, commandMessageId);
        }

        #endregion
    }
}
