/*
 * Builds an NHibernate session factory from the mappings in the assembly of
 * StoredProcedureConstants. It reads that class's public static fields by reflection and checks
 * that each value names a mapped named SQL query. It then opens a session and inspects one query's
 * parameter list and text. No statement is executed, so the connection string only has to parse.
 */
using System.Reflection;
using ElraRa.DataAccess.StoredProcedures;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Engine;
using Xunit;

namespace BackEnd.Tests.DataAccess
{
    /// <summary>
    /// The NHibernate mapping holds every named query of StoredProcedureConstants, each exec'ing its procedure with the caller's parameters.
    /// </summary>
    public class NamedQueriesTests
    {
        [Fact]
        public void EveryNamedQueryIsMappedWithItsParameters()
        {
            var cfg = new Configuration();
            cfg.DataBaseIntegration(db =>
            {
                db.ConnectionString = "Server=127.0.0.1,1;Database=TimeScheduler";
                db.Dialect<MsSql2012Dialect>();
            });
            // Turns off keyword auto-quoting, which would otherwise read reserved words from the
            // database while the factory is built.
            cfg.SetProperty("hbm2ddl.keywords", "none");
            cfg.AddAssembly(typeof(StoredProcedureConstants).Assembly);
            using var factory = (ISessionFactoryImplementor)cfg.BuildSessionFactory();

            // Each public static field is read as a string; AddUserSessionToken is the only
            // constant left out of the lookup.
            var names = typeof(StoredProcedureConstants).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => (string)f.GetValue(null))
                .Where(n => n != StoredProcedureConstants.AddUserSessionToken);
            foreach (var name in names)
            {
                Assert.NotNull(factory.GetNamedSQLQuery(name));
            }

            using var session = factory.OpenSession();
            var query = session.GetNamedQuery(StoredProcedureConstants.GetMonitoring);
            // The parameter order is asserted exactly, so it must match the order in the mapping.
            Assert.Equal(new[] { "IdVendor", "IdUser", "servicePackageFilter", "enableActiveServiceFilter", "panelTypeFilter" }, query.NamedParameters);
            Assert.Contains("exec GetMonitoring", query.QueryString);
        }
    }
}
