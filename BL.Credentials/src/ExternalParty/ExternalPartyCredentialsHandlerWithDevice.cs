/*
 * Authenticates an external party that presents a device serial, device type, device identifier,
 * panel account and mobile client identifiers, and returns a session token string. Authenticate
 * looks up the device with its registration data, then checks in order: panel permissions through
 * the panel handler, the panel found by account, the device identifier and serial, and the mobile
 * pairing. Any failed check throws BaseServerException, so a token is issued only after every
 * check passes. The token comes from the credentials validator, using the device and parameters
 * resolved from the global IoC container.
 */
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using System;
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.WithDevice;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.JsonEntities;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartyCredentialsHandlerWithDevice : IExternalPartyCredentialsHandlerWithDevice
    {
        private readonly IDevicesDataManagerAdl _devicesDataManager;
        private readonly IExternalPartyCredentialsValidator _externalPartyCredentialsValidator;
        private readonly IAdlPanelHandler _adlPanelHandler;

        public ExternalPartyCredentialsHandlerWithDevice(IDevicesDataManagerAdl devicesDataManager, IExternalPartyCredentialsValidator externalPartyCredentialsValidator, IAdlPanelHandler adlPanelHandler)
        {
            _externalPartyCredentialsValidator = externalPartyCredentialsValidator;
            _devicesDataManager = devicesDataManager;
            _adlPanelHandler = adlPanelHandler;
        }

        [Log]
        public ExternalPartyCredentialsHandlerOutputParametersWithDeviceDto Authenticate(ExternalPartyCredentialsHandlerInputParametersWithDeviceDto inputParameters)
        {
            // Validation must finish before HandleSuccessLogin is called, because the returned
            // device is what the token is issued for.
            var device = ValidateDevicePairedWithPanelAndMobile(inputParameters);

            var token = HandleSuccessLogin(device);

            return new ExternalPartyCredentialsHandlerOutputParametersWithDeviceDto { Token = token.Token };
        }

        [Log]
        private IDeviceAdl ValidateDevicePairedWithPanelAndMobile(ExternalPartyCredentialsHandlerInputParametersWithDeviceDto inputParameters)
        {
            var deviceWithRegistrationData = _devicesDataManager.GetDeviceWithRegistrationData(inputParameters.SerialNumber, inputParameters.DeviceType);

            // The message stays generic, and the serial appears only in AdditionalDetails.
            if (deviceWithRegistrationData == null)
            {
                throw new BaseServerException($"Device not found")
                {
                    Response = ResponseCode.Unauthorized,
                    AdditionalDetails = $"Device not found by serial {inputParameters.SerialNumber}"
                };
            }

            // Runs on the whole registration record before any input value is compared against it.
            ValidatePanelSupportEpa(deviceWithRegistrationData);

            ValidatePanel(inputParameters, deviceWithRegistrationData);

            ValidateDevice(inputParameters, deviceWithRegistrationData.Device);

            ValidateMobilePairing(inputParameters, deviceWithRegistrationData.MobilePairing);

            return deviceWithRegistrationData.Device;
        }

        [Log]
        private void ValidatePanelSupportEpa(IDeviceWithRegistrationData deviceWithRegistrationData)
        {
            _adlPanelHandler.ValidateHasPermissions(deviceWithRegistrationData);
        }

        [Log]
        private void ValidatePanel(ExternalPartyCredentialsHandlerInputParametersWithDeviceDto inputParameters, IDeviceWithRegistrationData deviceWithRegistrationData)
        {
            var panelId = _devicesDataManager.GetPanelId(inputParameters.Account);

            // A panel id of 0 from the account lookup counts as not found, so the check fails even
            // when the device's PanelId is also 0. For example, an account that maps to panel 7
            // while the device is registered to panel 9 is rejected with UnknownError rather than
            // Unauthorized.
            if (panelId == 0 || panelId != deviceWithRegistrationData.PanelId)
            {
                throw new BaseServerException($"Panel not found")
                {
                    Response = ResponseCode.UnknownError,
                    AdditionalDetails = $"Panel not found by account {inputParameters.Account}"
                };
            }
        }

        [Log]
        private void ValidateDevice(ExternalPartyCredentialsHandlerInputParametersWithDeviceDto inputParameters, IDeviceAdl device)
        {
            // The stored identifier and serial must be non-empty and must equal the input under an
            // invariant-culture, case-insensitive comparison, so a stored "AB12" matches an input
            // "ab12". An empty stored value is rejected even if the input is empty too. The serial
            // is checked again here even though the lookup used it.
            if (device == null ||
                string.IsNullOrEmpty(device.DeviceIdentifier) || !device.DeviceIdentifier.Equals(inputParameters.DeviceIdentifier, StringComparison.InvariantCultureIgnoreCase)
                || string.IsNullOrEmpty(device.Serial) || !device.Serial.Equals(inputParameters.SerialNumber, StringComparison.InvariantCultureIgnoreCase))
            {
                throw new BaseServerException($"Device not found by identifier: {inputParameters.DeviceIdentifier}")
                {
                    Response = ResponseCode.Unauthorized
                };
            }
        }

        [Log]
        private void ValidateMobilePairing(ExternalPartyCredentialsHandlerInputParametersWithDeviceDto inputParameters, IDeviceMobilePairing mobilePairing)
        {
            // The pairing must exist, and both its client application type and client device
            // identifier must match the input case-insensitively. A mismatch reports UnknownError,
            // unlike the Unauthorized used for device failures.
            if (mobilePairing == null || !mobilePairing.ClientApplicationType.Equals(inputParameters.ClientApplicationType, StringComparison.InvariantCultureIgnoreCase)
                                      || !mobilePairing.ClientDeviceIdentifier.Equals(inputParameters.ClientDeviceIdentifier, StringComparison.InvariantCultureIgnoreCase))
            {
                throw new BaseServerException($"Mobile device not found")
                {
                    Response = ResponseCode.UnknownError,
                    AdditionalDetails = $"Mobile device not found by ClientApplicationType: {inputParameters.ClientApplicationType} and ClientDeviceIdentifier: {inputParameters.ClientDeviceIdentifier}"
                };
            }
        }

        [Log]
        public SessionToken HandleSuccessLogin(IDeviceAdl device)
        {
            // Token parameters are resolved from the container on every call instead of being
            // injected through the constructor.
            var parameters = GetExternalPartySessionTokenParameters();

            var token = _externalPartyCredentialsValidator.HandleSuccessLogin(device, parameters);

            return token;
        }

        [Log]
        private IExternalPartySessionTokenParametersWithDevice GetExternalPartySessionTokenParameters()
        {
            return IocManager.Instance.Resolve<IExternalPartySessionTokenParametersWithDevice>();
        }

        [Log]
        public IExternalPartyWithDeviceConfigurationParameters GetConfigurationParameters()
        {
            // Resolved from the global container on each call. This class does not use the result
            // itself.
            return IocManager.Instance.Resolve<IExternalPartyWithDeviceConfigurationParameters>();
        }
    }
}
