/*
 * Singleton holder with a private constructor; static fields initialize in textual order, so
 * Logger exists before Instance is created.
 */
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess.Infra.Logging
{
    public class EfDbCommandInterceptorLogger
    {
        private EfDbCommandInterceptorLogger()
        {
        }

        private static readonly Logger Logger = new Logger(typeof(EfDbCommandInterceptorLogger), ElraRaLogicalUnit.ElraRaDal);

        public static EfDbCommandInterceptorLogger Instance = new EfDbCommandInterceptorLogger();
    }
}
