/*
 * Sets up this context for SQL Server with lazy-loading proxies, takes its connection string from
 * XML application configuration, and adds a save-changes interceptor.
 */
using Microsoft.EntityFrameworkCore;
using System;
using ElraRa.Infrastructure.Configuration;
using Microsoft.EntityFrameworkCore.Diagnostics;
using ElraRa.DataAccess.Infra.Logging;
using ElraRa.Infrastructure.EnvironmentVariables;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class HC_DBEntities: DbContext
    {
        /// <summary>
        /// The static constructor runs once, before the first context instance exists, so
        /// interception setup happens before any configuration.
        /// </summary>
        static HC_DBEntities()
        {
            DbInterceptionLoader.Init();
        }       
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            var connectionString = ConfigurationReaderHandler.Instance.GetValue<string>(EnvironmentVariableTypesEnum.Application, String.Empty, ConfigurationProviderTypesEnum.XML);

            optionsBuilder.UseLazyLoadingProxies()
                        .UseSqlServer(connectionString);
            // Each configured context gets its own new interceptor instance.
            optionsBuilder.AddInterceptors(new SaveChangesInterceptorBase());

            base.OnConfiguring(optionsBuilder);
        }
    }
}
