/*
 * Static one-time switch: the first Init sets Loaded, and every later call returns at once.
 */
namespace ElraRa.DataAccess.Infra.Logging
{
    public static class DbInterceptionLoader
    {
        public static bool Loaded;

        public static void Init()
        {
            if (Loaded)
            {
                return;
            }
            Loaded = true;
        }
    }
}
