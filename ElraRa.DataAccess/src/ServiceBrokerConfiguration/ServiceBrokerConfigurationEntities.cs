/*
 * EF Core context for the service broker configuration tables: entity types, groups, group
 * parameters, parameter types and the entity tree. The static constructor sets up interception
 * once, OnConfiguring picks a connection string from configuration and enables SQL Server, lazy
 * loading proxies and an interceptor, and OnModelCreating declares required columns, lengths and
 * the named foreign keys between the five entities. None of the relations cascades on delete.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Configuration;
using ElraRa.DataAccess.Infra.Logging; // for DbInterceptionLoader
using ElraRa.DataAccess.ADLDbModel;

namespace ElraRa.DataAccess.ServiceBrokerConfiguration
{
    public class ServiceBrokerConfigurationEntities : DbContext
    {
        // Static constructor for initializing interception
        static ServiceBrokerConfigurationEntities()
        {
            // A static constructor runs once per process, before the first instance is created, so
            // interception is in place before any context of this type is used.
            DbInterceptionLoader.Init();
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The EnableDbInterception setting chooses which environment key holds the connection
            // string: true selects DevDb, false selects ProdDb.
            var environment = ConfigurationReaderHandler.Instance.GetValue("EnableDbInterception", true,
       ConfigurationProviderTypesEnum.Xml)
           ? EnvironmentVariableTypesEnum.DevDb
           : EnvironmentVariableTypesEnum.ProdDb;

            // The connection string is read under the chosen key from the same Xml provider as the
            // flag above.
            var dbConnectionString = ConfigurationReaderHandler.Instance.GetValue(
                environment, string.Empty, ConfigurationProviderTypesEnum.Xml);
            // Lazy loading proxies are what make the virtual navigation properties load on first
            // access; EF Core requires those navigations to stay virtual for this to work.
            optionsBuilder.UseLazyLoadingProxies().UseSqlServer(dbConnectionString);
            
            // A new interceptor instance is registered each time a context is configured.
            optionsBuilder.AddInterceptors(new ADLDbModel.SaveChangesInterceptorBase());

            base.OnConfiguring(optionsBuilder);
        }

        public ServiceBrokerConfigurationEntities()
        {
        }

        /// <summary>
        /// OnConfiguring still runs for contexts built with these options, adding SQL Server, lazy
        /// loading and the interceptor on top of them.
        /// </summary>
        public ServiceBrokerConfigurationEntities(DbContextOptions<ServiceBrokerConfigurationEntities> options)
            : base(options)
        {
        }

        public virtual DbSet<ConfigurationEntityTree> ConfigurationEntityTree { get; set; }
        public virtual DbSet<ConfigurationEntityTypes> ConfigurationEntityTypes { get; set; }
        public virtual DbSet<ConfigurationGroupParameters> ConfigurationGroupParameters { get; set; }
        public virtual DbSet<ConfigurationGroups> ConfigurationGroups { get; set; }
        public virtual DbSet<ConfigurationParameterTypes> ConfigurationParameterTypes { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Records the SQL Server collation, which is case-insensitive and accent-sensitive, in
            // the model.
            modelBuilder.HasAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");

            modelBuilder.Entity<ConfigurationEntityTree>(entity =>
            {
                // The four string columns are mapped as non-null with a maximum length of 500
                // each.
                entity.Property(e => e.MachineName)
                    .IsRequired()
                    .HasMaxLength(500);

                entity.Property(e => e.ModuleIdentifier)
                    .IsRequired()
                    .HasMaxLength(500);

                entity.Property(e => e.ServiceId)
                    .IsRequired()
                    .HasMaxLength(500);

                entity.Property(e => e.ServiceName)
                    .IsRequired()
                    .HasMaxLength(500);

                // ClientSetNull means no cascade: rows still referencing an entity type must be
                // moved or removed before that type can be deleted.
                entity.HasOne(d => d.ConfigurationEntityTypes)
                    .WithMany(p => p.ConfigurationEntityTree)
                    .HasForeignKey(d => d.EntityTypeId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ConfigurationEntityTree_ConfigurationEntityTypes");

                entity.HasOne(d => d.ConfigurationGroups)
                    .WithMany(p => p.ConfigurationEntityTree)
                    .HasForeignKey(d => d.GroupId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ConfigurationEntityTree_ConfigurationGroups");
            });

            modelBuilder.Entity<ConfigurationEntityTypes>(entity =>
            {
                // Title is required but has no length limit, so on SQL Server it maps to the
                // provider's default unbounded string type.
                entity.Property(e => e.Title).IsRequired();
            });

            modelBuilder.Entity<ConfigurationGroupParameters>(entity =>
            {
                entity.Property(e => e.Value).IsRequired();

                // This constraint name refers to ConfigurationEntityParameterGroups, not to the
                // ConfigurationGroups class name.
                entity.HasOne(d => d.ConfigurationGroups)
                    .WithMany(p => p.ConfigurationGroupParameters)
                    .HasForeignKey(d => d.GroupId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ConfigurationGroupParameters_ConfigurationEntityParameterGroups");

                entity.HasOne(d => d.ConfigurationParameterTypes)
                    .WithMany(p => p.ConfigurationGroupParameters)
                    .HasForeignKey(d => d.ParameterId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ConfigurationGroupParameters_ConfigurationParameterTypes");
            });

            modelBuilder.Entity<ConfigurationGroups>(entity =>
            {
                // A group reaches its entity type through EntityId and the Entity navigation, the
                // inverse of ConfigurationEntityTypes.ConfigurationGroups.
                entity.HasOne(d => d.Entity)
                    .WithMany(p => p.ConfigurationGroups)
                    .HasForeignKey(d => d.EntityId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ConfigurationEntityParameterGroups_ConfigurationEntityTypes");
            });

            modelBuilder.Entity<ConfigurationParameterTypes>(entity =>
            {
                entity.Property(e => e.Title).IsRequired();
            });
        }
    }
}
