using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace ElraRa.DataAccess.ADLHelpers
{
    public static class DbSetExtensions
    {
        public static void AddOrUpdate<T>(this DbSet<T> dbset, T entity) where T : class
        {
            // o == entity compares primary keys, so a stored key is updated and any other is added.
            // The lookup is not tracked, so Update can attach this instance.
            if (dbset.AsNoTracking().FirstOrDefault(o => o == entity) == null)
                dbset.Add(entity);
            else
                dbset.Update(entity);
        }
    }
}
