namespace ElraRa.Infrastructure.SystemParameters
{
    public interface ISystemParametersDataManager
    {
        bool Load<TType>(SystemParameterKey key, out TType result);
        IEnumerable<SystemParameterData> LoadDefenition(SystemParameterData systemParameterData);
    }
}
