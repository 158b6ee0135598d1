using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace ElraRa.DataAccess.ADLHelpers
{
    public static class DbSetExtensions
    {
        public static void AddOrUpdate<T>(this DbSet<T> dbset, T entity) where T : class
        {
            // The match is by reference, so an equal but separately loaded entity is still treated
            // as new and added.
            if (dbset.FirstOrDefault(o => o == entity) == null)
                dbset.Add(entity);
            else
                dbset.Update(entity);
        }
    }
}
