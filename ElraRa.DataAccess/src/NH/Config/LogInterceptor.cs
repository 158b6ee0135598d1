/*
 * NHibernate interceptor with no overrides, so every hook keeps EmptyInterceptor's no-op default.
 */
using NHibernate;

namespace ElraRa.DataAccess.NH.Config
{
    public class LogInterceptor : EmptyInterceptor
    {
    }
}
