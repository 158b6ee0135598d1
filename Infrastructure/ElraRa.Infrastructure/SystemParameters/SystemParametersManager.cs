/*
 * Forwards typed reads and definition lookups to the data manager unchanged. The two
 * caller-identifier overloads share TryGet, which builds the caller-specific key first and tries
 * the default-identifier key only when that read reports no value.
 */
namespace ElraRa.Infrastructure.SystemParameters
{
    /// <summary>
    /// System parameters from the database. A value asked for a caller identifier falls back to the default
    /// identifier when that caller has none.
    /// </summary>
    public class SystemParametersManager : ISystemParametersManager
    {
        private readonly ISystemParametersDataManager _systemParametersDataManager;

        public SystemParametersManager(ISystemParametersDataManager systemParametersDataManager)
        {
            _systemParametersDataManager = systemParametersDataManager;
        }

        public bool Get<TType>(SystemParameterKey key, out TType result)
        {
            return _systemParametersDataManager.Load(key, out result);
        }

        public IEnumerable<SystemParameterData> LoadDefenition(SystemParameterData systemParameterData)
        {
            return _systemParametersDataManager.LoadDefenition(systemParameterData);
        }

        public void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string parameterGroup, string parameterName, out bool value)
        {
            // False both when neither key has a value and when the stored value is false, so the
            // two cases can't be told apart here.
            value = TryGet(callerIdentifier, parameterGroup, parameterName, out bool result) && result;
        }

        public void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string parameterGroup, string parameterName, ref int value)
        {
            // Leaves value as the caller passed it when neither key has one: value 5 on entry
            // stays 5 if nothing is stored, and becomes 30 if 30 is stored only under the default
            // identifier.
            if (TryGet(callerIdentifier, parameterGroup, parameterName, out int result))
            {
                value = result;
            }
        }

        private bool TryGet<TType>(string callerIdentifier, string parameterGroup, string parameterName, out TType result)
        {
            // The group becomes CallerName and callerIdentifier becomes CallerIdentifier; the
            // second key keeps the group and uses the default identifier, so identifier A, group G
            // and name N try G/A/N, then G/default/N.
            return Get(new SystemParameterKey(parameterName, parameterGroup, callerIdentifier), out result)
                   || Get(new SystemParameterKey(parameterName, parameterGroup), out result);
        }
    }
}
