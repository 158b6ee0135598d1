namespace ElraRa.Infrastructure.Utilities.Service
{
    public static class ServiceUtilitiesHelper
    {
        /// <summary>
        /// The folder the running service was started from (where its files are shipped).
        /// </summary>
        public static string GetServiceRootPath()
        {
            return AppContext.BaseDirectory;
        }
    }
}
