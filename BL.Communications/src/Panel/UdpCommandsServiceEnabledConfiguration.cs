/*
 * Decides per account whether commands may be sent over UDP by keeping a thread-safe map of vendor
 * id to enabled flag. The map is filled lazily from system parameters on the first query. Key 0
 * holds a default that starts as true and can be overridden. A vendor without its own entry falls
 * back to that default.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Logs;
using ElraRa.Infrastructure.SystemParameters;
using ElraRa.Infrastructure.Caching;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Interfaces.Vendors;

namespace BL.Communications.Panel
{
    public class UdpCommandsServiceEnabledConfiguration : ConcurrentDictionary<int, bool>, IUdpCommandsServiceEnabledConfiguration
    {
        /// <summary>
        /// Key 0 stores the fallback value; a vendor whose own id is 0 also reads it.
        /// </summary>
        private const int UdpCommandsServiceEnabledConfigurationDefaultVendorId = 0;
        /// <summary>
        /// Stays false until the parameter query succeeds, so a failed query is tried again on the
        /// next call.
        /// </summary>
        private bool isInit = false;

        private readonly IVendorsDal _vendorsDal;
        private readonly ISystemParametersDataManager _systemParametersDataManager;

        public UdpCommandsServiceEnabledConfiguration(IVendorsDal vendorsDal, ISystemParametersDataManager systemParametersDataManager)
        {
            _vendorsDal = vendorsDal;
            _systemParametersDataManager = systemParametersDataManager;
        }

        private void Load()
        {
            var loaded = false;
            try
            {
                // The default is seeded as enabled before the query, so it stays true when no
                // parameters exist or the query fails.
                AddOrUpdate(UdpCommandsServiceEnabledConfigurationDefaultVendorId, true);
                var systemParameterKey = new SystemParameterKey()
                {
                    CallerName = "UDP",
                    ParameterKey = "UDPCommandsServiceEnabled"
                };
                var searchKey = new SystemParameterData() { SystemParameterKey = systemParameterKey };

                var systemParameterDataList = _systemParametersDataManager.LoadDefenition(searchKey).ToList();
                // Set before the rows are parsed, so a parse error after this point still marks
                // loading as done and keeps the entries already written.
                loaded = true;
                foreach (SystemParameterData systemParameterData in systemParameterDataList)
                {
                    var pairValue = bool.Parse(systemParameterData.Value);
                    // A row with the default caller identifier overrides the fallback under key 0.
                    if (systemParameterData.SystemParameterKey.CallerIdentifier == SystemParameterKey.CallerIdentifierDefault)
                    {
                        AddOrUpdate(UdpCommandsServiceEnabledConfigurationDefaultVendorId, pairValue);
                    }
                    else
                    {
                        // Rows whose identifier is not an integer are skipped without a log entry.
                        if (int.TryParse(systemParameterData.SystemParameterKey.CallerIdentifier, out int vendorId))
                        {
                            AddOrUpdate(vendorId, pairValue);
                        }
                    }
                }
        
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(new List<string> { "UdpCommandsServiceEnabledConfiguration.Load" }, ex);
            }
            if (loaded)
            {
                isInit = true;
            }
        }

        private void AddOrUpdate(int key, bool newValue)
        {
            try
            {
                var oldValue = newValue;
                // Both the add value and the update function give newValue, so an existing entry
                // is simply overwritten; any error is logged and swallowed.
                this.AddOrUpdate(key, oldValue, (k, oldValue) => newValue);
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(new List<string> { $"VendorId:{key}, UDPCommandsServiceEnabled:{newValue}", "UdpCommandsServiceEnabledConfiguration.AddOrUpdate" }, ex);
            }
        }

        public bool IsUdpCommandsServiceEnabled(int accountId)
        {
            try
            {
                // The flag is not locked, so concurrent first calls may each run Load, and each of
                // those writes goes through the dictionary's thread-safe AddOrUpdate.
                if (!isInit)
                {
                    Load();
                }
                var vendorId = _vendorsDal.GetVendorIdByAccountId(accountId.ToString("D8"));
                // Vendors with no parameter of their own use the default under key 0.
                if (!ContainsKey(vendorId))
                {
                    return this[UdpCommandsServiceEnabledConfigurationDefaultVendorId];
                }
                return this[vendorId];
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(new List<string> { "UdpCommandsServiceEnabledConfiguration.IsUdpCommandsServiceEnabled" }, ex);
                // Any failure, including a vendor lookup error, reports UDP as disabled, which
                // removes both UDP channels during filtering.
                return false;
            }
        } 
    }
}
