/*
 * Calls three data-access methods whose EF Core text lookups run against a connection string with
 * nothing listening and a one-second connect timeout. A SqlException shows that the query was
 * translated and sent; a translation failure would surface as a different exception type. The
 * constructor sets the variable before each test because xUnit creates a new instance per test.
 */
using ElraRa.DataAccess;
using ElraRa.DataAccess.ADL;
using ElraRa.Infrastructure.Enums.Resources;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Exceptions.Resources;
using Microsoft.Data.SqlClient;
using Xunit;

namespace BackEnd.Tests.DataAccess
{
    /// <summary>
    /// Text lookups that compare with == are translated to SQL and reach the server (absent here)
    /// instead of failing translation as string.Equals with a StringComparison did.
    /// </summary>
    public class TranslatedEfQueryTests
    {
        public TranslatedEfQueryTests()
        {
            // Connect Timeout=1 keeps each failing connection attempt to about a second.
            Environment.SetEnvironmentVariable(EnvironmentVariableTypesEnum.Application.ToString(),
                "Server=127.0.0.1,1;Database=HC_DB;User Id=u;Password=p;TrustServerCertificate=true;Connect Timeout=1");
        }

        [Fact]
        public void VendorByExternalIdQueryReachesTheServer()
        {
            // IsType requires the exact type, so a translation exception or a wrapped error fails
            // the test.
            Assert.IsType<SqlException>(Record.Exception(() => new VendorsDal(null).GetVendorByExternalId("ABC")));
        }

        [Fact]
        public void SetServicePackageAccountQueryReachesTheServer()
        {
            Assert.IsType<SqlException>(Record.Exception(() => new ServicePackageDataAccess(null).SetServicePackage("00001234", null, null)));
        }

        [Fact]
        public void LocalizedResourcesByKeyQueryReachesTheServer()
        {
            // This data access wraps the failure in ResourceException, so the SqlException is
            // checked one level down as its inner exception.
            var exception = Assert.IsType<ResourceException>(Record.Exception(() =>
                new ResourceLocalizedDataAccess().GetLocalizedResources(1, ResourceLocalizedEntityTypesEnum.EntityTypeMobilePhone, "label_at")));

            Assert.IsType<SqlException>(exception.InnerException);
        }
    }
}
