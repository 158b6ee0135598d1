namespace ElraRa.Infrastructure.SystemParameters
{
    public interface ISystemParametersManager
    {
        IEnumerable<SystemParameterData> LoadDefenition(SystemParameterData systemParameterData);
        void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string parameterGroup, string parameterName, out bool value);
        void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string parameterGroup, string parameterName, ref int value);
    }
}
