/*
 * Builds one shared NHibernate session factory on first use and opens sessions from it. The first
 * read of SessionFactory takes a lock, reads the connection string from file-based configuration,
 * sets the SQL Server 2012 dialect, adds mappings from the calling assembly, turns on SQL logging
 * and stores the factory in a static field that later calls reuse.
 */
using System;
using NHibernate;
using NHibernate.Dialect;
using NHibernate.Cfg;
using NHibernate.Cfg.Loquacious;
using NHibernate.Mapping.ByCode;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;

namespace ElraRa.DataAccess.NH.Config
{
    public class NhHelper
    {
        #region nscore
        static readonly object Locker = new object();

        public static ISession GetSession()
        {
            // Each call opens a new session; the caller owns it and must dispose it.
            return SessionFactory.OpenSession();
        }

        private static string _connectionString = null;

        private static string ConnectionStringValue
        {
            // A null result is not cached, so the configuration is read again on the next access.
            get { return _connectionString ?? (_connectionString = GetConnectionString()); }
        }

        private static string GetConnectionString()
        {
            return ConfigurationReaderHandler.Instance.GetValue<string>(EnvironmentVariableTypesEnum.TimeScheduler, String.Empty, ConfigurationProviderTypesEnum.FileBased);
        }

        static ISessionFactory _sessionFactory = null;

        private static ISessionFactory SessionFactory
        {
            get
            {
                if (_sessionFactory == null)
                {
                    lock (Locker)
                    {
                        // This second check inside the lock stops two threads that both saw null
                        // from each building a factory.
                        if (_sessionFactory == null)
                        {
                            Configuration cfg = new Configuration();

                            cfg.DataBaseIntegration(db =>
                            {
                                db.ConnectionString = ConnectionStringValue;

                                db.Dialect<MsSql2012Dialect>();
                            });
                            cfg.AddAssembly(System.Reflection.Assembly.GetCallingAssembly());

                            cfg.SetProperty("format_sql", "true");
                            cfg.SetProperty("show_sql", "true");
                            cfg.SetProperty("use_sql_comments", "true");

                            _sessionFactory = cfg.BuildSessionFactory();
                        }
                    }
                }

                return _sessionFactory;
            }
        }

        #endregion nscore
    }
}
