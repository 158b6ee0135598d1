using System.Data.Common;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace ElraRa.DataAccess.NH.Config
{
    /// <summary>
    /// Identity of a stored-procedure result row: the procedures return no id column, so each row
    /// gets a fresh id (as ResultWithIdBaseClass gives each instance) and none is read or written.
    /// </summary>
    public class RowIdentityType : IUserType
    {
        public SqlType[] SqlTypes => new[] { SqlTypeFactory.Int32 };

        public Type ReturnedType => typeof(int);

        public bool IsMutable => false;

        public new bool Equals(object x, object y) => object.Equals(x, y);

        public int GetHashCode(object x) => x.GetHashCode();

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner) => Guid.NewGuid().GetHashCode();

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            throw new NotSupportedException("Stored-procedure results are read only");
        }

        public object DeepCopy(object value) => value;

        public object Replace(object original, object target, object owner) => original;

        public object Assemble(object cached, object owner) => cached;

        public object Disassemble(object value) => value;
    }
}
