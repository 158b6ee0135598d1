/*
 * Caches affiliated request dispatchers per configuration key in two concurrent dictionaries, one
 * for alarm dispatchers and one for account dispatchers. Lookups by account first map the account
 * to its service package's DefaultSettings.Affiliated key, so accounts sharing that key share a
 * dispatcher. On a miss, a dispatcher is created around the shared web request dispatcher and
 * initialised with that key's configuration parameters before it is stored. Entries are never
 * removed or refreshed.
 */
using System.Collections.Concurrent;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.ServicePackages;
using ElraRa.Infrastructure.Utilities;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// One alarm and one account dispatcher per partner configuration key (an account's is its service package's),
    /// built and initialised from that partner's settings on first use and then kept, with its token.
    /// </summary>
    public class AffiliatedRequestDispatcherCache : IAffiliatedRequestDispatcherCache
    {
        private readonly ConcurrentDictionary<string, IAffiliatedRequestDispatcherAlarm> _alarmDispatchers = new();
        private readonly ConcurrentDictionary<string, IAffiliatedRequestDispatcherAccount> _accountDispatchers = new();
        private readonly IAffiliatedConfigurationDataAccess _affiliatedConfigurationDataAccess;
        private readonly IServicePackageDataAccess _servicePackageDataAccess;
        private readonly IWebRequestDispatcher _webRequestDispatcher;

        public AffiliatedRequestDispatcherCache(IAffiliatedConfigurationDataAccess affiliatedConfigurationDataAccess,
            IServicePackageDataAccess servicePackageDataAccess, IWebRequestDispatcher webRequestDispatcher)
        {
            _affiliatedConfigurationDataAccess = affiliatedConfigurationDataAccess;
            _servicePackageDataAccess = servicePackageDataAccess;
            _webRequestDispatcher = webRequestDispatcher;
        }

        public IAffiliatedRequestDispatcherAlarm GetAlarmByConfigurationKey(string configurationKey)
        {
            // Under concurrent first calls for the same key, GetOrAdd can run the factory more
            // than once; only one dispatcher is stored, and the others are created and initialised
            // but discarded. A null key makes GetOrAdd throw ArgumentNullException.
            return _alarmDispatchers.GetOrAdd(configurationKey, key => Init(new ExternalPartyAffiliatedRequestDispatcherAlarm(_webRequestDispatcher), key));
        }

        public IAffiliatedRequestDispatcherAlarm GetAlarmByAccount(string account)
        {
            // The account-to-key lookup runs on every call, even when the dispatcher is already
            // cached.
            return GetAlarmByConfigurationKey(GetConfigurationKey(account));
        }

        public IAffiliatedRequestDispatcherAccount GetAccountByAccount(string account)
        {
            // Account dispatchers are kept in their own dictionary, so one key can hold both an
            // alarm dispatcher and an account dispatcher.
            return _accountDispatchers.GetOrAdd(GetConfigurationKey(account), key => Init(new ExternalPartyAffiliatedRequestDispatcherAccount(_webRequestDispatcher), key));
        }

        private string GetConfigurationKey(string account)
        {
            // Hits the service package data access each time; the key is the package's default
            // Affiliated setting.
            return _servicePackageDataAccess.GetPackageForAccount(account).DefaultSettings.Affiliated;
        }

        private T Init<T>(T dispatcher, string configurationKey) where T : IAffiliatedRequestDispatcher
        {
            // Parameters are applied before the dispatcher is returned into GetOrAdd, so a cached
            // dispatcher is always initialised.
            dispatcher.Init(_affiliatedConfigurationDataAccess.GetAffiliatedConfigurationPatametersByConfigurationKey(configurationKey));
            return dispatcher;
        }
    }
}
