/*
 * Storage for system parameters: typed load and update by key, definition lookup, add-or-update,
 * insert and delete. SystemParametersManager relies on Load's bool to tell whether a value was
 * read before it tries a fallback key.
 */
namespace ElraRa.Infrastructure.SystemParameters
{
    public interface ISystemParametersDataManager
    {
        bool Load<TType>(SystemParameterKey key, out TType result);
        IEnumerable<SystemParameterData> LoadDefenition(SystemParameterData systemParameterData);
        void AddOrUpdate(SystemParameterData systemParameterData);
        bool Update<TType>(SystemParameterKey key, TType value);
        bool Delete(SystemParameterKey systemParameterKey);
        bool Insert(SystemParameterData systemParameterData);
    }
}
