/*
 * Reads the FTP utility configuration from a JSON system parameter, deserializes it as a list and
 * returns its first entry. The injected data manager is queried on each call, and a missing
 * parameter or any exception produces null instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.SystemParameters;
using ElraRa.Infrastructure.Utilities.Ftp;
using ElraRa.ServiceBroker.Infrastructure.Orchestration.Aspects.Logging;

namespace BL.Maintenance.Ftp;

public class FtpUtilityConfigurationLoader: IFtpUtilityConfigurationLoader
{
    private readonly Logger _logger = new Logger(typeof(FtpUtilityConfigurationLoader), EspLogicalUnits.Utilities);
    private readonly ISystemParametersDataManager _systemParametersDataManager;
    public FtpUtilityConfigurationLoader(ISystemParametersDataManager systemParametersDataManager)
    {
        _systemParametersDataManager = systemParametersDataManager;
    }

    [LogMethodCall(OnlyRaiseExceptions: true)]
    public FtpUtilityConfigurationDto GetConfiguration()
    {
        try
        {
            var systemParameterKey =
                new SystemParameterKey("FtpConfiguration", "FtpConfiguration", CallerName: SystemParameterKey.CallerNameDefault);
            // On a failed load the key is logged and null is returned, so no parsing is attempted.
            if (!_systemParametersDataManager.Load(systemParameterKey, out string? jsonValue))
            {
                _logger.ErrorWithoutException(
                    nameof(GetConfiguration),
                    $"Failed to get FTP configuration from DB with key: {systemParameterKey}",systemParameterKey.ToString());
                return null;
            }
            // With a two-entry array only the first is returned; an empty array yields null, and a
            // null list makes FirstOrDefault throw into the catch below.
            return JsonConvert.DeserializeObject<List<FtpUtilityConfigurationDto>>(jsonValue).FirstOrDefault();
        }
        catch (Exception e)
        {
            return null;
        }
    }
}
