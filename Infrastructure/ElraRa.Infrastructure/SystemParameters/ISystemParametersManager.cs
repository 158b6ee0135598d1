/*
 * The read side of system parameters. The caller-identifier overloads differ: the bool one sets
 * its out value on every call, while the int one takes a ref value that SystemParametersManager
 * leaves untouched when nothing is found.
 */
namespace ElraRa.Infrastructure.SystemParameters
{
    public interface ISystemParametersManager
    {
        IEnumerable<SystemParameterData> LoadDefenition(SystemParameterData systemParameterData);
        bool Get<TType>(SystemParameterKey key, out TType result);
        void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string parameterGroup, string parameterName, out bool value);
        void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string parameterGroup, string parameterName, ref int value);
    }
}
