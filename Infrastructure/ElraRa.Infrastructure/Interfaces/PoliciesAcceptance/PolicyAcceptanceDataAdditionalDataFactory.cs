using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public static class PolicyAcceptanceDataAdditionalDataFactory
    {
        /// <summary>
        /// The additional-data object registered for the requested kind.
        /// </summary>
        public static T Get<T>() where T : IPolicyAcceptanceDataAdditionalData => IocManager.Instance.Resolve<T>();
    }
}
