/*
 * Creates each EF Core context against a connection string where no server listens, and inspects
 * its model without running a query. Each context finds its connection string in an environment
 * variable named after an EnvironmentVariableTypesEnum member, so the tests set those variables
 * before creating a context. One theory covers the three contexts; a fact checks that archive
 * entities reach the change tracker as added.
 */
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.Archive;
using ElraRa.DataAccess.ServiceBrokerConfiguration;
using ElraRa.Infrastructure.EnvironmentVariables;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Xunit;

namespace BackEnd.Tests.DataAccess
{
    /// <summary>
    /// The EF Core models build with no server: every entity has a key and every relationship its foreign key.
    /// </summary>
    public class EfModelTests
    {
        /// <summary>
        /// Port 1 on loopback: a well-formed SQL Server address that these model checks never open.
        /// </summary>
        private const string ConnectionString = "Server=127.0.0.1,1;Database=HC_DB;User Id=u;Password=p;TrustServerCertificate=true";

        [Theory]
        [InlineData(typeof(HC_DBEntities))]
        [InlineData(typeof(ArchiveHC_DBEntities))]
        [InlineData(typeof(ServiceBrokerConfigurationEntities))]
        public void ModelBuildsWithNoServer(Type contextType)
        {
            // All three variables are set, so the test does not depend on which one a given
            // context reads.
            foreach (var setting in new[] { EnvironmentVariableTypesEnum.Application, EnvironmentVariableTypesEnum.ArchiveApplication, EnvironmentVariableTypesEnum.DevDb })
            {
                Environment.SetEnvironmentVariable(setting.ToString(), ConnectionString);
            }
            using var context = (DbContext)Activator.CreateInstance(contextType);
            // The design-time model is used for the foreign-key check; context.Model is only
            // checked for being non-empty.
            var model = context.GetService<IDesignTimeModel>().Model;

            Assert.Contains("127.0.0.1,1", context.Database.GetConnectionString());
            Assert.NotEmpty(context.Model.GetEntityTypes());
            // A shadow property inside a foreign key means EF created the key column by convention
            // because no mapped property was configured as the key. The assertion fails on any
            // such relationship.
            Assert.DoesNotContain(model.GetEntityTypes().SelectMany(e => e.GetForeignKeys()), fk => fk.Properties.Any(p => p.IsShadowProperty()));
        }

        [Fact]
        public void ArchiveRowsThatCodeAddsAreTracked()
        {
            Environment.SetEnvironmentVariable(EnvironmentVariableTypesEnum.ArchiveApplication.ToString(), ConnectionString);
            using var context = new ArchiveHC_DBEntities();

            context.AccountEventStatesArchive.Add(new AccountEventStatesArchive { Id = 7, EventType = "Alarm" });
            context.AccountHistoryArchive.Add(new AccountHistoryArchive { Id = 7, AccountNumber = "A1" });

            // Both Add calls must leave entries in the Added state. No SaveChanges runs, so
            // nothing is sent to a server.
            Assert.Equal(2, context.ChangeTracker.Entries().Count(e => e.State == EntityState.Added));
        }
    }
}
