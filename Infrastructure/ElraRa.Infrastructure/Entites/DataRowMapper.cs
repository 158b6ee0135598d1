using System.Data;
using System.Reflection;

namespace ElraRa.Infrastructure.Entites
{
    public static class DataRowMapper
    {
        /// <summary>
        /// A new T whose settable public properties take the values of the row's columns of the same name; other properties keep their defaults.
        /// </summary>
        public static T Map<T>(DataRow row) where T : new()
        {
            var result = new T();
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || !row.Table.Columns.Contains(property.Name) || row[property.Name] == DBNull.Value)
                {
                    continue;
                }

                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                var value = row[property.Name];
                property.SetValue(result, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
            }

            return result;
        }
    }
}
