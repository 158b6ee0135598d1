using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// Panel operations of the ADL services: the time-zone command goes to the panel through the facade.
    /// </summary>
    public class AdlPanelHandler : IAdlPanelHandler
    {
        private readonly Logger _logger = new Logger(typeof(AdlPanelHandler), ElraRaLogicalUnit.Backend);
        private readonly IDevicesDataManagerAdl _devicesDataManager;

        public AdlPanelHandler(IDevicesDataManagerAdl devicesDataManager)
        {
            _devicesDataManager = devicesDataManager;
        }

        /// <summary>
        /// Throws PermissionDenied when the device's panel does not support EPA.
        /// </summary>
        public void ValidateHasPermissions(IDeviceWithRegistrationData deviceWithRegistrationData)
        {
            if (!_devicesDataManager.IsPanelSupportEpa(deviceWithRegistrationData.PanelId))
            {
                throw new BaseServerException("Panel does not support EPA")
                {
                    Response = ResponseCode.PermissionDenied,
                    AdditionalDetails = $"Panel {deviceWithRegistrationData.PanelId} does not support EPA"
                };
            }
        }

        /// <summary>
        /// Sends the time zone over the panel's preferred channel; any answer but Success or the sending handler's Ok
        /// (the panel executed the command) is a Failure.
        /// The facade keeps the command being built in its fields, so each call takes its own.
        /// </summary>
        public ResponseCode TimeZoneCommandSet(PanelTimeZoneData timeZone, string panelAccount, int panelTimeZoneChangeInterval, int panelId, bool isUserRequest)
        {
            var facadeCommandsExecutor = IocManager.Instance.Resolve<IFacadeCommandsExecutor>();
            var communicationChannelType = facadeCommandsExecutor.GetPanelPreferedSendingMethod(panelId, out var phoneNumber);
            var result = facadeCommandsExecutor.PanelTimeZoneSet(timeZone, panelAccount, panelTimeZoneChangeInterval, phoneNumber, communicationChannelType);
            _logger.Info($"TimeZoneCommandSet: time zone {timeZone.Id} to panel {panelAccount}: {result.Response}", panelId, isUserRequest);
            return result.Response is ResponseCode.Success or ResponseCode.Ok ? ResponseCode.Success : ResponseCode.Failure;
        }
    }
}
