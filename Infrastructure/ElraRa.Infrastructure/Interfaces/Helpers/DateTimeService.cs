using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace ElraRa.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// The current time: Local is this machine's local time, the database kinds are the database's UTC time
    /// (through IDateTimeProviderDataAccess), every other kind is UTC now.
    /// </summary>
    public class DateTimeService : IDateTimeProvider
    {
        public static DateTime? Get(DateTimeProviderTypeEnum type = DateTimeProviderTypeEnum.Default)
        {
            switch (type)
            {
                case DateTimeProviderTypeEnum.Local:
                    return DateTime.Now;
                case DateTimeProviderTypeEnum.DbDateTime:
                case DateTimeProviderTypeEnum.DbServer:
                case DateTimeProviderTypeEnum.SqlServerUtcNow:
                case DateTimeProviderTypeEnum.EntityFramework:
                    return IocManager.Instance.Resolve<IDateTimeProviderDataAccess>().GetDbUtcTime();
                default:
                    return DateTime.UtcNow;
            }
        }

        DateTime? IDateTimeProvider.Get(DateTimeProviderTypeEnum type)
        {
            return Get(type);
        }
    }
}
