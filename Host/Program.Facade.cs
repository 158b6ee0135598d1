using BL.Credentials;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Credentials;
using ElraRa.Infrastructure.Interfaces.Panel;
using LORRITOR.API.Service.Facade;

namespace BackEndHost
{
    public static partial class Program
    {
        /// <summary>
        /// 005: the facade (a new one per resolve: it keeps the command being built in its fields), the panel
        /// handler, and the credentials validators: the facade's unnamed one is the entry that picks the named one.
        /// </summary>
        private static void RegisterFacade()
        {
            IocManager.Instance.RegisterType(typeof(IFacadeCommandsExecutor), typeof(CommandsExecutor), transient: true);
            IocManager.Instance.RegisterType(typeof(IAdlPanelHandler), typeof(AdlPanelHandler));
            IocManager.Instance.RegisterType(typeof(ICredentialsValidator), typeof(CredentialsValidator));
            IocManager.Instance.RegisterType(typeof(ICredentialsValidator), typeof(ADLCredentialsValidator), "ADLCredentialsValidator");
        }
    }
}
