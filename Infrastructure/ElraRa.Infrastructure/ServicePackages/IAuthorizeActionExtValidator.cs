namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IAuthorizeActionExtValidator
    {
    }
}
