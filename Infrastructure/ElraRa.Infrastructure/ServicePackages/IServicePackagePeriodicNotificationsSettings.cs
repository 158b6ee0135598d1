namespace ElraRa.Infrastructure.ServicePackages;

public interface IServicePackagePeriodicNotificationsSettings
{
}
