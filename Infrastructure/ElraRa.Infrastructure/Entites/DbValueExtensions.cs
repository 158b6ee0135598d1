/*
 * Converts raw database values to CLR values chosen by DbType.
 */
using System.Data;

namespace ElraRa.Infrastructure.Entites
{
    public static class DbValueExtensions
    {
        /// <summary>
        /// Null for a missing or DBNull value; otherwise the value converted to the CLR type of the DbType.
        /// </summary>
        public static object ParseDbType(this object value, DbType dbType)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }

            // Only the listed DbTypes have their own CLR type; any other, such as DbType.String or
            // DbType.Time, yields a string.
            var type = dbType switch
            {
                DbType.Boolean => typeof(bool),
                DbType.Byte => typeof(byte),
                DbType.Int16 => typeof(short),
                DbType.Int32 => typeof(int),
                DbType.Int64 => typeof(long),
                DbType.Decimal => typeof(decimal),
                DbType.Double => typeof(double),
                DbType.Guid => typeof(Guid),
                DbType.DateTime or DbType.DateTime2 or DbType.Date => typeof(DateTime),
                _ => typeof(string)
            };
            // A Guid is parsed from text because Convert.ChangeType cannot produce a Guid. For
            // other types, e.g. "5" with DbType.Int32 gives 5, converted using the current
            // culture.
            return type == typeof(Guid) ? (value is Guid ? value : Guid.Parse(value.ToString())) : Convert.ChangeType(value, type);
        }
    }
}
