/*
 * Both overloads ignore their argument and resolve the same named registration,
 * "ADLCredentialsValidator", so panel-id and user-name lookups yield whatever the container binds
 * to that name.
 */
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials;

namespace BL.Credentials
{
    internal class CredentialsValidtorFactory
    {
        public ICredentialsValidator GetBy(int panelId)
        {
            return IocManager.Instance.Resolve<ICredentialsValidator>("ADLCredentialsValidator");
        }

        public ICredentialsValidator GetBy(string userName)
        {
            return IocManager.Instance.Resolve<ICredentialsValidator>("ADLCredentialsValidator");
        }
    }
}
