/*
 * Maps archive entity classes to tables in the SQL Server "archive" schema through an Entity
 * Framework Core DbContext. Each DbSet exposes one table, and OnModelCreating sets each entity's
 * key, table name, column types, lengths and nullability so the model matches the existing tables.
 * OnConfiguring runs when a context instance is configured and supplies the SQL Server connection
 * string from configuration, lazy-loading proxies and a save-changes interceptor. The static
 * constructor starts database interception logging once, before the type is first used, so it is
 * in place before any query or save.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace ElraRa.DataAccess.Archive
{
    /// <summary>
    /// An instance tracks the entities it loads and writes changes back on SaveChanges; like any
    /// DbContext it is not safe to share across threads, so use one instance per unit of work.
    /// </summary>
    public class ArchiveHC_DBEntities : DbContext
    {
        /// <summary>
        /// Used when no options are passed in; OnConfiguring then supplies the provider and
        /// connection string, so this form works without dependency injection.
        /// </summary>
        public ArchiveHC_DBEntities()
        {
        }

        /// <summary>
        /// Lets a host pass options, for example through AddDbContext. OnConfiguring still runs
        /// afterwards and does not check IsConfigured, so it applies its own provider, connection
        /// string and interceptor whichever constructor was used.
        /// </summary>
        public ArchiveHC_DBEntities(DbContextOptions<ArchiveHC_DBEntities> options)
            : base(options)
        {
        }

        /// <summary>
        /// The sets are virtual so a derived class or test double can override them; EF Core
        /// assigns each one when the context is constructed, and each maps to the table named in
        /// OnModelCreating.
        /// </summary>
        public virtual DbSet<AccountEventStatesArchive> AccountEventStatesArchive { get; set; }
        public virtual DbSet<AccountHistoryArchive> AccountHistoryArchive { get; set; }
        public virtual DbSet<AccountStatesArchive> AccountStatesArchive { get; set; }
        public virtual DbSet<AccountStatesHistoryArchive> AccountStatesHistoryArchive { get; set; }
        public virtual DbSet<AccountsArchive> AccountsArchive { get; set; }
        public virtual DbSet<CmsUserTblArchive> CmsUserTblArchive { get; set; }
        public virtual DbSet<CpTblArchive> CpTblArchive { get; set; }
        public virtual DbSet<CpUsrTblArchive> CpUsrTblArchive { get; set; }
        public virtual DbSet<EulaHistoryAdditionalDataArchive> EulaHistoryAdditionalDataArchive { get; set; }
        public virtual DbSet<EulaHistoryArchive> EulaHistoryArchive { get; set; }
        public virtual DbSet<MobileApplicationDevicesArchive> MobileApplicationDevicesArchive { get; set; }
        public virtual DbSet<MobileApplicationsArchive> MobileApplicationsArchive { get; set; }
        public virtual DbSet<PanelMessagesArchive> PanelMessagesArchive { get; set; }
        public virtual DbSet<Panel_InfoArchive> Panel_InfoArchive { get; set; }
        public virtual DbSet<PanelsEndPointArchive> PanelsEndPointArchive { get; set; }
        public virtual DbSet<ServicePackageSettingsArchive> ServicePackageSettingsArchive { get; set; }
        public virtual DbSet<ShareInfTblArchive> ShareInfTblArchive { get; set; }
        public virtual DbSet<UserNotificationPreferencesArchive> UserNotificationPreferencesArchive { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Records a case-insensitive, accent-sensitive collation for EF to use when it creates
            // the database or a migration; it does not change how queries compare strings against
            // an existing database.
            modelBuilder.HasAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");

            modelBuilder.Entity<AccountEventStatesArchive>(entity =>
            {
                // Keyed on Id, so the archive code can add rows to this table.
                entity.HasKey(e => e.Id);

                // Every table in this context lives in the "archive" schema; a table or schema
                // name changed here must also match the database, or queries fail at run time.
                entity.ToTable("AccountEventStatesArchive", "archive");

                // datetime has a smaller range and coarser precision than .NET DateTime, so a time
                // such as 12:00:00.001 is stored as 12:00:00.000; the other datetime mappings
                // below round the same way.
                entity.Property(e => e.CreatedUtc).HasColumnType("datetime");

                // IsRequired makes the column NOT NULL and HasMaxLength gives nvarchar(50); EF
                // does not truncate strings, so a longer value makes SaveChanges fail.
                entity.Property(e => e.EventType)
                    .IsRequired()
                    .HasMaxLength(50);

                // The database generates Id on insert: when an entity still holds the default Id,
                // EF leaves the column out of the INSERT and reads the generated value back into
                // the entity after SaveChanges.
                entity.Property(e => e.Id).ValueGeneratedOnAdd();

                entity.Property(e => e.NotificationSent).HasColumnType("datetime");

                entity.Property(e => e.UpdatedUtc).HasColumnType("datetime");
            });

            modelBuilder.Entity<AccountHistoryArchive>(entity =>
            {
                // Keyed on Id like AccountEventStatesArchive.
                entity.HasKey(e => e.Id);

                entity.ToTable("AccountHistoryArchive", "archive");

                entity.Property(e => e.AccountNumber)
                    .IsRequired()
                    .HasMaxLength(255);

                entity.Property(e => e.CreatedUtc).HasColumnType("datetime");

                // Insert-time generation works the same way as AccountEventStatesArchive.Id above.
                entity.Property(e => e.Id).ValueGeneratedOnAdd();

                // Optional, unlike AccountNumber, but still limited to 255 characters.
                entity.Property(e => e.ServiceProviderAccountNumber).HasMaxLength(255);

                entity.Property(e => e.UpdatedUtc).HasColumnType("datetime");
            });

            modelBuilder.Entity<AccountStatesArchive>(entity =>
            {
                // Keyed on RowId rather than Id, with no ValueGeneratedOnAdd set, so whether the
                // key is store-generated follows EF conventions for the property's CLR type; the
                // other RowId keys below work the same way.
                entity.HasKey(e => e.RowId);

                entity.ToTable("AccountStatesArchive", "archive");

                entity.Property(e => e.CreatedUtc).HasColumnType("datetime");

                entity.Property(e => e.ExternalSystemName).HasMaxLength(100);

                entity.Property(e => e.StateType)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.Property(e => e.StateValue)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.Property(e => e.UpdatedUtc).HasColumnType("datetime");
            });

            modelBuilder.Entity<AccountStatesHistoryArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("AccountStatesHistoryArchive", "archive");

                entity.Property(e => e.CreatedUtc).HasColumnType("datetime");

                entity.Property(e => e.ExternalSystemName).HasMaxLength(100);

                entity.Property(e => e.StateType)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.Property(e => e.StateValue)
                    .IsRequired()
                    .HasMaxLength(100);
            });

            modelBuilder.Entity<AccountsArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("AccountsArchive", "archive");

                entity.Property(e => e.AccountNumber)
                    .IsRequired()
                    .HasMaxLength(255);

                entity.Property(e => e.CreatedUtc).HasColumnType("datetime");

                entity.Property(e => e.ServiceProviderAccountNumber).HasMaxLength(255);

                entity.Property(e => e.UpdatedUtc).HasColumnType("datetime");
            });

            modelBuilder.Entity<CmsUserTblArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("CmsUserTblArchive", "archive");

                entity.Property(e => e.BirthDate).HasColumnType("datetime");

                entity.Property(e => e.CmsUserName)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.Property(e => e.CreationDate).HasColumnType("datetime");

                entity.Property(e => e.Email).HasMaxLength(100);

                entity.Property(e => e.EmergencyPhoneNumber).HasMaxLength(50);

                entity.Property(e => e.FirstName).HasMaxLength(30);

                entity.Property(e => e.GeneralId).HasMaxLength(80);

                entity.Property(e => e.HomeAddress).HasMaxLength(100);

                entity.Property(e => e.LastName).HasMaxLength(30);

                entity.Property(e => e.LastUpdateDate).HasColumnType("datetime");

                entity.Property(e => e.MobileNum).HasMaxLength(20);

                // IsUnicode(false) with no max length gives varchar(max), so the value is stored
                // as non-Unicode text in the column's code page, and characters outside it may not
                // be kept as written.
                entity.Property(e => e.Password)
                    .IsRequired()
                    .IsUnicode(false);

                entity.Property(e => e.PhoneAtHome).HasMaxLength(20);

                entity.Property(e => e.PhoneNumberType).HasMaxLength(50);

                entity.Property(e => e.Photo).HasMaxLength(200);

                entity.Property(e => e.Provience).HasMaxLength(50);

                entity.Property(e => e.RemovalDate).HasColumnType("datetime");

                entity.Property(e => e.ResidentCode).HasMaxLength(20);

                entity.Property(e => e.ZipCode).HasMaxLength(10);
            });

            modelBuilder.Entity<CpTblArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("CpTblArchive", "archive");

                entity.Property(e => e.Account)
                    .IsRequired()
                    .HasMaxLength(255);

                entity.Property(e => e.BomRevision).HasMaxLength(10);

                entity.Property(e => e.MajorSoftwareVersion).HasMaxLength(20);

                entity.Property(e => e.MicroSoftwareVersion).HasMaxLength(20);

                entity.Property(e => e.MinorSoftwareVersion).HasMaxLength(20);

                entity.Property(e => e.Name).HasMaxLength(255);

                entity.Property(e => e.SerialNumber).HasMaxLength(20);

                entity.Property(e => e.SerialNumberCustomer).HasMaxLength(20);

                entity.Property(e => e.SimNum).HasMaxLength(20);
            });

            modelBuilder.Entity<CpUsrTblArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("CpUsrTblArchive", "archive");

                // decimal(18, 4) keeps four places after the point and at most fourteen before it,
                // so a value such as 0.12345 cannot be saved with all five decimals.
                entity.Property(e => e.AbnormalActivitySensitivity).HasColumnType("decimal(18, 4)");

                entity.Property(e => e.FirstPatternLockDate).HasColumnType("datetime");

                entity.Property(e => e.FirstStepCountTime).HasColumnType("datetime");

                entity.Property(e => e.LastPatternLockDate).HasColumnType("datetime");

                entity.Property(e => e.sCm1Cmd).HasMaxLength(15);

                entity.Property(e => e.sCm1Lbl).HasMaxLength(30);

                entity.Property(e => e.sCm2Cmd).HasMaxLength(15);

                entity.Property(e => e.sCm2Lbl).HasMaxLength(30);
            });

            modelBuilder.Entity<EulaHistoryAdditionalDataArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("EulaHistoryAdditionalDataArchive", "archive");

                entity.Property(e => e.ParameterKey)
                    .IsRequired()
                    .HasMaxLength(200);

                // Required but with no length, so the column is nvarchar(max) NOT NULL.
                entity.Property(e => e.ParameterValue).IsRequired();
            });

            modelBuilder.Entity<EulaHistoryArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("EulaHistoryArchive", "archive");

                entity.Property(e => e.Acceptance).HasColumnType("datetime");

                entity.Property(e => e.AcceptanceType)
                    .IsRequired()
                    .HasMaxLength(100);

                // The database supplies an empty string when EF leaves this column out of an
                // INSERT. EF leaves it out when the property holds its CLR default, so a null
                // PolicyAcceptanceType is saved as '' instead of breaking the NOT NULL rule.
                entity.Property(e => e.PolicyAcceptanceType)
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasDefaultValueSql("('')");

                entity.Property(e => e.Version)
                    .IsRequired()
                    .HasMaxLength(50);
            });

            // Only the key, the table and two datetime columns are configured here; all other
            // properties of this entity map by EF conventions for their CLR types.
            modelBuilder.Entity<MobileApplicationDevicesArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("MobileApplicationDevicesArchive", "archive");

                entity.Property(e => e.CreatedUtc).HasColumnType("datetime");

                entity.Property(e => e.UpdatedUtc).HasColumnType("datetime");
            });

            modelBuilder.Entity<MobileApplicationsArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("MobileApplicationsArchive", "archive");

                entity.Property(e => e.ApplicationType)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.Property(e => e.CountryCode).HasMaxLength(10);

                entity.Property(e => e.CreatedUtc).HasColumnType("datetime");

                entity.Property(e => e.DeviceIdentifier)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.Property(e => e.NotificationVersion).HasMaxLength(50);

                entity.Property(e => e.PhoneNumber).HasMaxLength(25);

                entity.Property(e => e.PushToken).HasMaxLength(256);

                entity.Property(e => e.PushType).HasMaxLength(100);

                entity.Property(e => e.UpdatedUtc).HasColumnType("datetime");
            });

            modelBuilder.Entity<PanelMessagesArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("PanelMessagesArchive", "archive");

                entity.Property(e => e.CommandMessage).HasMaxLength(200);

                entity.Property(e => e.CreateDate).HasColumnType("datetime");

                entity.Property(e => e.EventMessage).HasMaxLength(200);

                entity.Property(e => e.UpdateTime).HasColumnType("datetime");
            });

            modelBuilder.Entity<Panel_InfoArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("Panel_InfoArchive", "archive");

                entity.Property(e => e.CPLD_Version_Date).HasColumnType("datetime");

                entity.Property(e => e.CPU_A_Version_Date).HasColumnType("datetime");

                entity.Property(e => e.CPU_C_Version_Date).HasColumnType("datetime");

                entity.Property(e => e.Comfort_CFG_APN).HasMaxLength(50);

                entity.Property(e => e.Comfort_CFG_Password).HasMaxLength(50);

                entity.Property(e => e.Comfort_CFG_UserName).HasMaxLength(50);

                // IsFixedLength with length 10 maps to nchar(10), and SQL Server pads shorter
                // values with spaces. A stored "5" is read back as "5" followed by nine spaces, so
                // code that compares the loaded string must allow for the padding.
                entity.Property(e => e.Delay220_Rand)
                    .HasMaxLength(10)
                    .IsFixedLength(true);

                entity.Property(e => e.DeletedDate).HasColumnType("datetime");

                entity.Property(e => e.FirmwareUpdateStatusTime).HasColumnType("datetime");

                entity.Property(e => e.FirmwareUpdateTime).HasColumnType("datetime");

                entity.Property(e => e.FirmwareVersion).HasMaxLength(32);

                entity.Property(e => e.GPRS_UserName).HasMaxLength(50);

                entity.Property(e => e.GPRS_User_APN).HasMaxLength(50);

                entity.Property(e => e.GPRS_User_Password).HasMaxLength(50);

                // IsUnicode(false) with length 20 gives varchar(20); the other SIM and PSTN
                // columns and the Tcp columns below are non-Unicode in the same way.
                entity.Property(e => e.GSM_SIM_Center_Phone_Number)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.GSM_SIM_Number_Data)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.GSM_SIM_Number_Voice)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.Last_Communication).HasColumnType("datetime");

                entity.Property(e => e.Last_Connect_Date).HasColumnType("datetime");

                entity.Property(e => e.Last_Update_Date).HasColumnType("datetime");

                entity.Property(e => e.Name)
                    .IsRequired()
                    .HasMaxLength(200);

                entity.Property(e => e.NotificationTimeZone).HasMaxLength(50);

                entity.Property(e => e.OriginalSerialNumber).HasMaxLength(12);

                entity.Property(e => e.PSTN_Number)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.PanelRegisterationDate).HasColumnType("datetime");

                entity.Property(e => e.Panel_Internal_Status_Update_Date).HasColumnType("datetime");

                // decimal(18, 2) keeps two decimal places, so a price such as 1.005 cannot keep
                // its third decimal.
                entity.Property(e => e.PlugUnitPrice).HasColumnType("decimal(18, 2)");

                entity.Property(e => e.Security_CFG_APN).HasMaxLength(50);

                entity.Property(e => e.Security_CFG_Password).HasMaxLength(50);

                entity.Property(e => e.Security_CFG_UserName).HasMaxLength(50);

                entity.Property(e => e.Serial_Number).HasMaxLength(20);

                entity.Property(e => e.Server_Date_Time).HasColumnType("datetime");

                entity.Property(e => e.Tcp_IPAddress)
                    .HasMaxLength(30)
                    .IsUnicode(false);

                entity.Property(e => e.Tcp_Port)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.Test_CFG_APN).HasMaxLength(50);

                entity.Property(e => e.Test_CFG_Password).HasMaxLength(50);

                entity.Property(e => e.Test_CFG_UserName).HasMaxLength(50);
            });

            modelBuilder.Entity<PanelsEndPointArchive>(entity =>
            {
                // HasName gives the primary key constraint the exact name used in the database,
                // kept as written; changing it would make EF's model and migrations refer to a
                // different constraint.
                entity.HasKey(e => e.RowId)
                    .HasName("PK_PanelsEndPointArachive");

                entity.ToTable("PanelsEndPointArchive", "archive");

                entity.Property(e => e.PanelEndPoint)
                    .IsRequired()
                    .HasMaxLength(50);
            });

            modelBuilder.Entity<ServicePackageSettingsArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("ServicePackageSettingsArchive", "archive");

                entity.Property(e => e.CreatedUtc).HasColumnType("datetime");

                entity.Property(e => e.UpdatedUtc).HasColumnType("datetime");

                entity.Property(e => e.Value).HasMaxLength(50);
            });

            modelBuilder.Entity<ShareInfTblArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("ShareInfTblArchive", "archive");

                // varchar(20) rather than nvarchar, like the Password column of CmsUserTblArchive,
                // so only non-Unicode text is stored as written.
                entity.Property(e => e.CareGiverType)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.GUID).HasMaxLength(40);

                entity.Property(e => e.PassCode).HasMaxLength(10);
            });

            modelBuilder.Entity<UserNotificationPreferencesArchive>(entity =>
            {
                entity.HasKey(e => e.RowId);

                entity.ToTable("UserNotificationPreferencesArchive", "archive");

                entity.Property(e => e.CreatedUtc).HasColumnType("datetime");

                entity.Property(e => e.UpdatedUtc).HasColumnType("datetime");
            });

        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Reads the connection string from the XML configuration provider under the
            // ArchiveApplication entry, through the shared ConfigurationReaderHandler.Instance,
            // each time a context instance is configured.
            var connectionstring = Infrastructure.Configuration.ConfigurationReaderHandler.Instance.GetValue<string>(Infrastructure.EnvironmentVariables.EnvironmentVariableTypesEnum.ArchiveApplication, string.Empty, Infrastructure.Configuration.ConfigurationProviderTypesEnum.Xml);
            // Lazy-loading proxies make EF create proxy subclasses of the entities, so any virtual
            // navigation property loads from the database on first access; the context must still
            // be alive at that point.
            optionsBuilder.UseLazyLoadingProxies().UseSqlServer(connectionstring);
            // A new SaveChangesInterceptorBase is registered each time a context is configured, so
            // its hooks run around SaveChanges for that context only.
            optionsBuilder.AddInterceptors(new ElraRa.DataAccess.ADLDbModel.SaveChangesInterceptorBase());
            base.OnConfiguring(optionsBuilder);
        }

        /// <summary>
        /// The runtime runs this once, before the first instance is created or any static member is
        /// used, so interception logging is set up before any context of this type sends a command.
        /// </summary>
        static ArchiveHC_DBEntities()
        {
            Infra.Logging.DbInterceptionLoader.Init();
        }
    }
}
